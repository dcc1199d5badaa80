/*
 * Reads feed formulas and their ingredient items as DTOs, each joined to the stock item table to
 * get the product name. The two query properties are composable sources that run nothing until
 * enumerated, and ConsultaFormulaVigente filters the first to find the formula in force today and
 * then uses the second to attach its items.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System;
using System.Linq;

namespace DataAccess.Reader
{
    public class FormulaDeRacaoReader : BasicReader
    {
        /// <summary>
        /// This is an inner join, so a formula whose IdProduto has no matching stock item row is
        /// left out of the results.
        /// </summary>
        public IQueryable<FormulaDeRacaoDTO> QueryFormulas
        {
            get
            {
                return Db.GetTable<Domain.entity.FormulaDeRacao>()
                    .Join(
                        Db.GetTable<ItemDeEstoqueEntity>(),
                        formula => formula.IdProduto,
                        itemDeEstoque => itemDeEstoque.Id,
                        (formula, itemDeEstoque) => new FormulaDeRacaoDTO
                        {
                            DataDaAtivacao = formula.DataDaAtivacao,
                            DataDaImplantacao = formula.DataDaImplantacao,
                            DataDaInativacao = formula.DataDaInativacao,
                            Id = formula.Id,
                            IdProduto = formula.IdProduto,
                            NomeDoProduto = itemDeEstoque.Nome,
                            PercentagemMilhoSeco = formula.PercentagemMilhoSeco,
                            PercentagemMilhoUmido = formula.PercentagemMilhoUmido,
                            TimeStamp = formula.TimeStamp,
                            Versao = formula.Versao
                        });
            }
        }

        /// <summary>
        /// Items are joined the same way, so an item whose product has no stock item row is
        /// dropped.
        /// </summary>
        public IQueryable<FormulaDeRacaoDTO.Item> QueryItens
        {
            get
            {
                return Db.GetTable<Domain.entity.ItemDeFormulaDeRacao>()
                              .Join(
                                   Db.GetTable<ItemDeEstoqueEntity>(),
                                   item => item.IdProduto,
                                   itemDeEstoque => itemDeEstoque.Id,
                                   (item, itemDeEstoque) => new FormulaDeRacaoDTO.Item
                                   {
                                       Id = item.Id,
                                       IdFormulaDeRacao = item.IdFormulaDeRacao,
                                       IdProduto = item.IdProduto,
                                       NomeDoProduto = itemDeEstoque.Nome,
                                       Quantidade = item.Quantidade
                                   });
            }
        }

        public FormulaDeRacaoDTO ConsultaFormulaVigente(int idProduto)
        {
            // A formula is in force when it has an activation date on or before today and either
            // no inactivation date or one after today. For example, a formula inactivated today is
            // not in force. Ordering by Id means the lowest Id wins when several formulas overlap.
            var formulas = QueryFormulas.Where(f => f.IdProduto == idProduto && f.DataDaAtivacao != null && f.DataDaAtivacao <= DateTime.Today && (f.DataDaInativacao == null || f.DataDaInativacao > DateTime.Today)).OrderBy(f => f.Id);
            var formula = formulas.FirstOrDefault();

            if (formula == null)
                return null;

            // Items are fetched in a second query, ordered by Id, and only when a formula was
            // found.
            var itens = QueryItens.Where(i => i.IdFormulaDeRacao == formula.Id).OrderBy(i => i.Id);
            formula.Itens = itens.ToList();

            return formula;
        }
    }
}
