/*
 * Maps maintenance rule rows to business objects for reading, and queues inserts, updates and
 * deletes of those rows on Db. Every read goes through QueryRegras, so the filters added by
 * ListaRegrasAtivas and Consulta become part of one query. Salva picks insert or update from the
 * Id, copies the fields with adapta and links the entity's change events to the business object.
 * No method here submits, so changes stay pending on Db.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.Frota;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class RegraDeManutencaoRepository : RepositoryBase, IRegraDeManutencaoRepository
    {
        /// <summary>
        /// This stays an IQueryable, so a later Where or FirstOrDefault is composed into the query
        /// instead of filtering rows already loaded.
        /// </summary>
        public IQueryable<RegraDeManutencaoBO> QueryRegras
        {
            get
            {
                return Db.GetTable<RegraDeManutencaoEntity>()
                    .Select(regra => new RegraDeManutencaoBO
                    {
                        Ciclo = regra.Ciclo,
                        DataPrimeiraOcorrencia = regra.DataPrimeiraOcorrencia,
                        HorasPrimeiraOcorrencia = regra.HorasPrimeiraOcorrencia,
                        Id = regra.Id,
                        IdItemDeImobilizado = regra.IdItemDeImobilizado,
                        IdTipoDeManutencao = regra.IdTipoDeManutencao,
                        IsAtiva = regra.IsAtiva,
                        KmPrimeiraOcorrencia = regra.KmPrimeiraOcorrencia,
                        Observacoes = regra.Observacoes,
                        TimeStamp = regra.TimeStamp,
                        TipoDeCiclo = regra.TipoDeCiclo
                    });
            }
        }

        public List<RegraDeManutencaoBO> ListaRegrasAtivas()
        {
            return QueryRegras.Where(r => r.IsAtiva).ToList();
        }

        public RegraDeManutencaoBO Consulta(int idRegra)
        {
            // Returns null when no rule has that Id.
            return QueryRegras.FirstOrDefault(n => n.Id == idRegra);
        }

        public void Salva(RegraDeManutencaoBO regraDeManutencao)
        {
            // An Id of 0 marks a rule never stored; any other Id must match an existing row or the
            // method throws.
            if (regraDeManutencao.Id == 0)
            {
                var entity = new RegraDeManutencaoEntity();
                adapta(regraDeManutencao, entity);
                // Later changes to the entity's properties are reported to the business object's
                // EntityChanged handler.
                entity.PropertyChanged += regraDeManutencao.EntityChanged;
                Db.GetTable<RegraDeManutencaoEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<RegraDeManutencaoEntity>()
                                .Cast<RegraDeManutencaoEntity>()
                                .Where(n => n.Id == regraDeManutencao.Id)
                                .FirstOrDefault();
                if (entity == null)
                    throw new Exception("Manutenção não encontrada!");
                adapta(regraDeManutencao, entity);
                entity.PropertyChanged += regraDeManutencao.EntityChanged;
            }
        }

        public void Exclui(IEnumerable<int> idsManutencoes)
        {
            List<RegraDeManutencaoEntity> regras = Db.GetTable<RegraDeManutencaoEntity>()
                .Cast<RegraDeManutencaoEntity>()
                .Where(m => idsManutencoes.Contains(m.Id)).ToList();

            // A duplicate in the input makes the counts differ even when every Id exists: ids {4,
            // 4} find one row against a count of 2 and throw. Empty input deletes nothing.
            if (regras.Count != idsManutencoes.Count())
                throw new Exception("Manutenções não encontradas!");

            Db.GetTable<RegraDeManutencaoEntity>().DeleteAllOnSubmit(regras);
        }

        /// <summary>
        /// Copies every stored field except Id, so an update never changes the key.
        /// </summary>
        private void adapta(RegraDeManutencaoBO bo, RegraDeManutencaoEntity entity)
        {
            entity.Ciclo = bo.Ciclo;
            entity.DataPrimeiraOcorrencia = bo.DataPrimeiraOcorrencia;
            entity.HorasPrimeiraOcorrencia = bo.HorasPrimeiraOcorrencia;
            entity.IdItemDeImobilizado = bo.IdItemDeImobilizado;
            entity.IdTipoDeManutencao = bo.IdTipoDeManutencao;
            entity.IsAtiva = bo.IsAtiva;
            entity.KmPrimeiraOcorrencia = bo.KmPrimeiraOcorrencia;
            entity.Observacoes = bo.Observacoes;
            entity.TipoDeCiclo = bo.TipoDeCiclo;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
