/*
 * Lists and queues saves and deletes of cost activation records through the shared data context
 * `Db`. Reads project rows onto `AtivacaoDeCustosBO` through `QueryAtivacoes`. Neither
 * `SalvaAtivacao` nor `ExcluiAtivacoes` submits, so the caller must submit the context to persist
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.interfaces;
using Domain.ContabilidadeGerencial;
using DataAccess.Entity;

namespace DataAccess.Repository
{
    public class AtivacaoDeCustosRepository : RepositoryBase, IAtivacaoDeCustosRepository
    {
        private IQueryable<AtivacaoDeCustosBO> QueryAtivacoes
        {
            get
            {
                return Db.GetTable<AtivacaoDeCustosEntity>().Select(ativacao => new AtivacaoDeCustosBO
                {
                    Id = ativacao.Id,
                    IdAnoAgricola = ativacao.IdAnoAgricola,
                    IdCultura = ativacao.IdCultura,
                    IdEmpresa = ativacao.IdEmpresa,
                    TimeStamp = ativacao.TimeStamp
                });
            }
        }

        public List<AtivacaoDeCustosBO> ListaAtivacoes(int idAnoAgricola, int idCultura)
        {
            // Results are limited to activations of the companies that `EmpresaRepository` reports
            // as permitted, and they are sorted by Id.
            var idsEmpresas = new EmpresaRepository().ListaIdsDasEmpresasPermitidas();

            return QueryAtivacoes
                .Where(a => idsEmpresas.Contains(a.IdEmpresa))
                .Where(a => a.IdAnoAgricola == idAnoAgricola)
                .Where(a => a.IdCultura == idCultura)
                .OrderBy(a => a.Id).ToList();
        }

        public List<AtivacaoDeCustosBO> ListaAtivacoes(IEnumerable<int> idsAtivacoes)
        {
            return QueryAtivacoes.Where(a => idsAtivacoes.Contains(a.Id)).ToList();
        }

        public void SalvaAtivacao(AtivacaoDeCustosBO ativacao)
        {
            var entity = new AtivacaoDeCustosEntity();
            adapta(ativacao, entity);
            // Property changes raised by the entity are forwarded to the business object's
            // `EntityChanged` handler.
            entity.PropertyChanged += ativacao.EntityChanged;
            Db.GetTable<AtivacaoDeCustosEntity>().InsertOnSubmit(entity);
        }

        public void ExcluiAtivacoes(IEnumerable<AtivacaoDeCustosBO> ativacoes)
        {
            var ids = ativacoes.Select(a => a.Id);
            // This query is not materialized here. `DeleteAllOnSubmit` enumerates it, and Ids that
            // match no row add nothing.
            var entities = Db.GetTable<AtivacaoDeCustosEntity>().Cast<AtivacaoDeCustosEntity>().Where(a => ids.Contains(a.Id));
            Db.GetTable<AtivacaoDeCustosEntity>().DeleteAllOnSubmit(entities);
        }

        private void adapta(AtivacaoDeCustosBO bo, AtivacaoDeCustosEntity entity)
        {
            // Id is not copied, so the entity keeps whatever Id the database assigns on insert.
            Copia(bo.TimeStamp, entity.TimeStamp);

            entity.IdAnoAgricola = bo.IdAnoAgricola;
            entity.IdCultura = bo.IdCultura;
            entity.IdEmpresa = bo.IdEmpresa;
        }
    }
}
