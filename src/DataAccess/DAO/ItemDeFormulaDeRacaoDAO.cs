/*
 * Loads ItemDeFormulaDeRacao rows for one formula or a set of formulas and fills each item's
 * NomeDoProduto from the matching ItemDeEstoqueEntity. The public methods only build the filter;
 * montaItens adds the join and runs it.
 */
namespace DataAccess.DAO
{
    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Linq;
    using DataAccess.Entity;
    using Domain.entity;

    public class ItemDeFormulaDeRacaoDAO : DAO<ItemDeFormulaDeRacao>
    {
        public List<ItemDeFormulaDeRacao> ListaItens(int idFormula)
        {
            IQueryable<ItemDeFormulaDeRacao> query = from item in db.GetTable<ItemDeFormulaDeRacao>() where item.IdFormulaDeRacao == idFormula select item;
            return montaItens(query);
        }
        public List<ItemDeFormulaDeRacao> ListaItens(IEnumerable<int> idsFormulas)
        {
            IQueryable<ItemDeFormulaDeRacao> query = from item in db.GetTable<ItemDeFormulaDeRacao>() where idsFormulas.Contains(item.IdFormulaDeRacao) select item;
            return montaItens(query);
        }
        /// <summary>
        /// The inner join drops any item whose IdProduto matches no ItemDeEstoqueEntity Id, so the
        /// list can be shorter than the stored item rows. Results are ordered by item Id.
        /// </summary>
        private List<ItemDeFormulaDeRacao> montaItens(IQueryable<ItemDeFormulaDeRacao> queryBase)
        {
            IQueryable<ItemDeFormulaDeRacao> query = queryBase;
            Table<ItemDeEstoqueEntity> table = db.GetTable<ItemDeEstoqueEntity>();
            var itemsDeFormulaComNomeDoProduto = from item in query
                                                 join itemDeEstoque in table
                                                 on item.IdProduto equals itemDeEstoque.Id
                                                 orderby item.Id
                                                 select new { item, nomeDoProduto = itemDeEstoque.Nome };
            // ToList runs the joined query once. The names are then copied onto the loaded item
            // objects in memory, because the query projects an anonymous pair rather than the
            // filled entity.
            var rows = itemsDeFormulaComNomeDoProduto.ToList();
            foreach (var row in rows)
                row.item.NomeDoProduto = row.nomeDoProduto;
            List<ItemDeFormulaDeRacao> itens = rows.Select(row => row.item).ToList();
            return itens;
        }
    }
}
