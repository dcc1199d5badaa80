/*
 * Reads change records of stock items as business objects, lists them by item or by period, and
 * saves them. Both list methods filter the shared QueryAlteracoes projection, and Salva chooses
 * insert or update by Id, filling the entity through adapta in both cases.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;

using Domain.interfaces;
using Domain.Financeiro;
using DataAccess.Entity;
using DataAccess.Orm;

#endregion

namespace DataAccess.Repository
{
    public class AlteracaoItemSpedRepository : RepositoryBase, IAlteracaoItemSpedRepository
    {
        /// <summary>
        /// Both list methods use this projection. Because it stays an IQueryable, their where and
        /// orderby clauses are added to it before ToList runs the query.
        /// </summary>
        public IQueryable<AlteracaoItemSpedBO> QueryAlteracoes
        {
            get
            {
                var alteracoes = Db.GetTable<AlteracaoItemSpedEntity>();
                return from alteracao in alteracoes
                       select new AlteracaoItemSpedBO
                       {
                           DataAlteracao = alteracao.DataAlteracao,
                           DataInicial = alteracao.DataInicial, 
                           DataFinal = alteracao.DataFinal,
                           DescricaoAnterior = alteracao.DescricaoAnterior,
                           Id = alteracao.Id,
                           IdItemDeEstoque = alteracao.IdItemDeEstoque,
                           DataExportacao = alteracao.DataExportacao,
                           TimeStamp = alteracao.TimeStamp
                       };
            }
        }

        /// <summary>
        /// Returns every change of one stock item, oldest DataAlteracao first. An item with no
        /// changes gives an empty list.
        /// </summary>
        public List<AlteracaoItemSpedBO> ListaAlteracoes(int idItemDeEstoque)
        {
            return (from a in QueryAlteracoes
                    where a.IdItemDeEstoque == idItemDeEstoque
                    orderby a.DataAlteracao
                    select a).ToList();
        }

        /// <summary>
        /// Keeps changes whose DataInicial to DataFinal span lies wholly inside the range and that
        /// are either not exported or exported on or after dataFinal. For example, with a range of
        /// days 1 to 31, an unexported change spanning days 5 to 20 is kept, while one spanning
        /// days 5 to 40 is not.
        /// </summary>
        public List<AlteracaoItemSpedBO> ListaAlteracoes(DateTime dataInicial, DateTime dataFinal)
        {
            var query = from alteracao in QueryAlteracoes
                        where (alteracao.DataExportacao == null || alteracao.DataExportacao >= dataFinal) &&
                              alteracao.DataInicial >= dataInicial && alteracao.DataFinal <= dataFinal
                        select alteracao;

            return query.ToList();
        }

        public void Salva(AlteracaoItemSpedBO alteracao)
        {
            // Id 0 marks a record that is not stored yet. Any other Id must match an existing row,
            // or the method throws.
            if (alteracao.Id == 0)
            {
                var entity = new AlteracaoItemSpedEntity();
                this.adapta(alteracao, entity);
                Db.GetTable<AlteracaoItemSpedEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = (from a in Db.GetTable<AlteracaoItemSpedEntity>().Cast<AlteracaoItemSpedEntity>()
                              where a.Id == alteracao.Id
                             select a).FirstOrDefault();

                if (entity == null)
                    throw new System.Exception("Alteração de item de estoque não encontrada!");

                this.adapta(alteracao, entity);
            }
        }

        /// <summary>
        /// Copies every field except Id onto the entity, so the insert and update paths write the
        /// same columns. TimeStamp goes through Copia instead of a plain assignment.
        /// </summary>
        private void adapta(AlteracaoItemSpedBO bo, AlteracaoItemSpedEntity entity)
        {
            entity.DataAlteracao = bo.DataAlteracao;
            entity.DataInicial = bo.DataInicial;
            entity.DataFinal = bo.DataFinal;
            entity.DescricaoAnterior = bo.DescricaoAnterior;
            entity.IdItemDeEstoque = bo.IdItemDeEstoque;
            entity.DataExportacao = bo.DataExportacao;
            this.Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
