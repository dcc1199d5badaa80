/*
 * Maps cobertura rows to CoberturaBO objects for reading, and writes those objects back by queuing
 * inserts, updates and deletes on the shared Db context. SalvaCoberturas and
 * ExcluiCoberturasDaPesagemVacinacao only stage changes through InsertOnSubmit, entity property
 * edits and DeleteAllOnSubmit. Nothing here calls SubmitChanges, so the caller must commit the
 * context afterwards. Both save paths run each BO through adapta and hook the BO's EntityChanged
 * to the entity's PropertyChanged, so the BO hears of later changes to that entity.
 */
using DataAccess.Entity;
using Domain.interfaces;
using Domain.Pecuaria;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Repository
{
    public class CoberturaRepository : RepositoryBase, ICoberturaRepository
    {
        /// <summary>
        /// The projection stays an IQueryable, so filters added by callers such as
        /// ListaCoberturasDaPesagemVacinacao are translated into the database query rather than run
        /// in memory.
        /// </summary>
        private IQueryable<CoberturaBO> QueryCoberturaBO
        {
            get
            {
                var query = Db.GetTable<CoberturaEntity>().Select(cobertura => new CoberturaBO
                {
                    DataDaCobertura = cobertura.DataDaCobertura,
                    Id = cobertura.Id,
                    IdAnimal = cobertura.IdAnimal,
                    IdPesagemVacinacao = cobertura.IdPesagemVacinacao,
                    NomeDoTouro = cobertura.NomeDoTouro,
                    TimeStamp = cobertura.TimeStamp
                });

                return query;
            }
        }

        public List<CoberturaBO> ListaCoberturasDaPesagemVacinacao(int idPesagemVacinacao)
        {
            var query = QueryCoberturaBO.Where(c => c.IdPesagemVacinacao == idPesagemVacinacao).ToList();
            return query;
        }

        public void SalvaCoberturas(IEnumerable<CoberturaBO> coberturas)
        {
            var table = Db.GetTable<CoberturaEntity>();
            // Only positive Ids are looked up, all in one query. For example, input Ids 0, 5 and 7
            // fetch rows 5 and 7 together into alteracoes.
            List<int> ids = coberturas.Where(c => c.Id > 0).Select(c => c.Id).ToList();

            var alteracoes = table.Where(c => ids.Contains(c.Id)).ToDictionary(c => c.Id);

            foreach (var cobertura in coberturas)
            {
                if (cobertura.Id == 0)
                {
                    var insert = new CoberturaEntity();
                    adapta(cobertura, insert);
                    insert.PropertyChanged += cobertura.EntityChanged;
                    table.InsertOnSubmit(insert);
                    continue;
                }

                // A non-zero Id with no matching row aborts the loop, but inserts and updates
                // already staged for earlier items stay queued. A negative Id always ends here,
                // since the query above skips it.
                if (!alteracoes.ContainsKey(cobertura.Id)) throw new Exception("Registro da cobertura não encontrado!");

                var entity = alteracoes[cobertura.Id];
                adapta(cobertura, entity);
                entity.PropertyChanged += cobertura.EntityChanged;
            }
        }

        public void ExcluiCoberturasDaPesagemVacinacao(int idPesagemVacinacao)
        {
            var table = Db.GetTable<CoberturaEntity>().Cast<CoberturaEntity>();
            var list = table.Where(c => c.IdPesagemVacinacao == idPesagemVacinacao).ToList();            

            // With no matching rows, nothing is queued for deletion.
            if (!list.Any()) return;
            Db.GetTable<CoberturaEntity>().DeleteAllOnSubmit(list);
        }

        private void adapta(CoberturaBO bo, CoberturaEntity entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.DataDaCobertura = bo.DataDaCobertura;            
            entity.IdAnimal = bo.IdAnimal;
            entity.IdPesagemVacinacao = bo.IdPesagemVacinacao;
            entity.NomeDoTouro = bo.NomeDoTouro;
        }
    }
}
