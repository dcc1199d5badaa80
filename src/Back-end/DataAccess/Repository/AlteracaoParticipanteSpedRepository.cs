/*
 * Stores and reads earlier contents of numbered fields per client/supplier id through a LINQ data
 * context. Reads start from a projection of the table's rows into business objects. The date-range
 * listing filters that projection and collapses it to one object per id, date and field. Saving
 * only queues inserts on the context, so rows reach the database once changes are submitted on it.
 */
using DataAccess.Entity;
using Domain;
using Domain.Financeiro;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DataAccess.Repository
{
    public class AlteracaoParticipanteSpedRepository : RepositoryBase, IAlteracaoParticipanteSpedRepository
    {
        /// <summary>
        /// Returns a deferred query, so callers' filters and grouping are composed into it before
        /// execution, and no rows are read here.
        /// </summary>
        public IQueryable<AlteracaoParticipanteSpedBO> QueryAlteracoes
        {
            get
            {
                return from alteracao in Db.GetTable<AlteracaoParticipanteSpedEntity>()
                       select new AlteracaoParticipanteSpedBO()
                       {
                           ConteudoAnterior = alteracao.ConteudoAnterior,
                           DataAlteracao = alteracao.DataAlteracao,
                           Id = alteracao.Id,
                           IdClienteFornecedor = alteracao.IdClienteFornecedor,
                           NumeroDoCampo = alteracao.NumeroDoCampo,
                           TimeStamp = alteracao.TimeStamp
                       };
            }
        }

        public List<AlteracaoParticipanteSpedBO> ListaAlteracoes(DateTime dataInicial, DateTime dataFinal)
        {
            // Both bounds are inclusive, and if dataInicial is later than dataFinal the result is
            // empty.
            var listQuery =
                QueryAlteracoes
                .Where(alteracao => alteracao.DataAlteracao >= dataInicial && alteracao.DataAlteracao <= dataFinal);

            return
                (from alteracao in listQuery
                 group alteracao by new
                 {
                     alteracao.IdClienteFornecedor,
                     alteracao.DataAlteracao,
                     alteracao.NumeroDoCampo
                 } into grupo
                 select new AlteracaoParticipanteSpedBO()
                 {
                     IdClienteFornecedor = grupo.Key.IdClienteFornecedor,
                     DataAlteracao = grupo.Key.DataAlteracao,
                     NumeroDoCampo = grupo.Key.NumeroDoCampo,
                     ConteudoAnterior = grupo.OrderByDescending(g => g.Id).First().ConteudoAnterior,
                     Id = grupo.OrderByDescending(g => g.Id).First().Id,
                     TimeStamp = grupo.OrderByDescending(g => g.Id).First().TimeStamp.ToArray()
                 }).ToList();
        }

        public void Salva(IEnumerable<AlteracaoParticipanteSpedBO> alteracoes)
        {
            foreach (var alteracao in alteracoes)
            {
                // Only the four data fields are copied, and Id and TimeStamp from the input are
                // ignored.
                AlteracaoParticipanteSpedEntity entity =
                    new AlteracaoParticipanteSpedEntity()
                    {
                        ConteudoAnterior = alteracao.ConteudoAnterior,
                        DataAlteracao = alteracao.DataAlteracao,
                        IdClienteFornecedor = alteracao.IdClienteFornecedor,
                        NumeroDoCampo = alteracao.NumeroDoCampo
                    };

                // An empty sequence queues nothing.
                Db.GetTable<AlteracaoParticipanteSpedEntity>().InsertOnSubmit(entity);
            }
        }
    }
}
