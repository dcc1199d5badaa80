/*
 * Reads the ingredient use of feed batches produced in the filter's period and totals it per day,
 * product, farm and ingredient. Each use costs its quantity times the average cost of that
 * ingredient in its batch. Each view row is matched to its batch by number, production date and
 * product, and then to the batch's own ingredient row to get CustoMedio. The query runs in the
 * database, and the totals are rounded afterwards in memory.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;

namespace DataAccess.Reader
{
    public partial class CustosPorFormulaReader
    {
        /// <summary>Ingredients used by the batches produced in the period, per day, product, farm (the order's) and ingredient,
        /// costed at the ingredient's average cost in the batch; ordered so that one product of one farm on one day comes together.</summary>
        private IEnumerable<Linha> selecionaItens()
        {
            // Both bounds are cut to whole dates, and the filter compares DataDeProducao.Date
            // inclusively, so uses at any time on the final day are counted.
            var inicio = filtro.Periodo.DataInicial.Date;
            var fim = filtro.Periodo.DataFinal.Date;
            // Both joins are inner joins, so a use whose batch or batch ingredient row can't be
            // found drops out. In the first join the batch's IdItemDeEstoque stands in as the
            // product id.
            var query =
                from uso in Db.GetTable<IngredienteDeBateladaDBView>()
                join batelada in Db.GetTable<BateladaDeRacaoEntity>()
                    on new { uso.NumeroDaBatelada, uso.DataDeProducao, IdProduto = uso.IdProduto }
                    equals new { batelada.NumeroDaBatelada, batelada.DataDeProducao, IdProduto = batelada.IdItemDeEstoque }
                join ingrediente in Db.GetTable<IngredienteDeBateladaEntity>()
                    on new { IdBatelada = batelada.Id, IdProduto = uso.IdIngrediente } equals new { ingrediente.IdBatelada, ingrediente.IdProduto }
                where uso.DataDeProducao.Date >= inicio && uso.DataDeProducao.Date <= fim
                group new { uso.QuantidadeDeIngredienteUtilizada, Custo = uso.QuantidadeDeIngredienteUtilizada * ingrediente.CustoMedio }
                    by new { Data = uso.DataDeProducao.Date, uso.IdProduto, uso.NomeDoProduto, uso.IdGranja, uso.NomeDaGranja, uso.IdIngrediente, uso.NomeDoIngrediente } into g
                orderby g.Key.Data, g.Key.NomeDoProduto, g.Key.IdProduto, g.Key.NomeDaGranja, g.Key.IdGranja, g.Key.NomeDoIngrediente
                select new Linha
                {
                    // Quantidade sums the quantities used, and CustoTotal sums quantity × average
                    // cost. For example, 10 at 2.5 plus 4 at 3 gives 37.
                    DataDeProducao = g.Key.Data, IdProduto = g.Key.IdProduto, NomeDoProduto = g.Key.NomeDoProduto,
                    IdGranja = g.Key.IdGranja, NomeDaGranja = g.Key.NomeDaGranja,
                    IdIngrediente = g.Key.IdIngrediente, NomeDoIngrediente = g.Key.NomeDoIngrediente,
                    Quantidade = g.Sum(u => u.QuantidadeDeIngredienteUtilizada), CustoTotal = g.Sum(u => u.Custo)
                };
            // ToList runs the query. The rounding to two places then works on the same Linha
            // objects, each time the result is enumerated.
            return query.ToList().Select(l => { l.CustoTotal = decimal.Round(l.CustoTotal, 2); return l; });
        }
    }
}
