/*
 * Lists fleet service orders for the overview grid. Each row takes its header and value columns
 * from the fleet order view and its pending count from a count view. The query is deferred for
 * callers to filter and page.
 */
using System.Linq;
using DataAccess.DBView;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class OrdensDeServicosFrotasReader
    {
        /// <summary>The fleet service orders with their pending items (view_contagemDePendenciasDeOrdemDeServicoDORNEVO; none: 0).</summary>
        private IQueryable<OrdensDeServicosFrotasDTO.Ordem> QueryOrdens =>
            from o in Db.GetTable<OrdemDeServicoFrotasDBView>()
            join c in Db.GetTable<ContagemDePendenciasDeOrdemDeServicoFrotasDBView>() on o.IdOrdemDeServico equals c.IdOrdem into contagens
            from c in contagens.DefaultIfEmpty()
            select new OrdensDeServicosFrotasDTO.Ordem
            {
                // Each nullable value is turned into 0, so totals on the list never carry nulls.
                // The count comes from a left join, so an order with more than one row in the
                // count view would be repeated.
                IdOrdemDeServico = o.IdOrdemDeServico, NumeroDaOS = o.NumeroDaOS, Medicao = o.Medicao, NumeroDoOrcamento = o.NumeroDoOrcamento, DataDaEntrada = o.DataDaEntrada,
                SituacaoOS = o.SituacaoOS, PlacaOuIdentificacao = o.PlacaOuIdentificacao, NomeDoDepartamento = o.NomeDoDepartamento, IdOrdemDeCompra = o.IdOrdemDeCompra,
                IdCliente = o.IdCliente, IdFornecedor = o.IdFornecedor, ValorLiquidoOSPecas = o.ValorLiquidoOSPecas ?? 0, ValorLiquidoOSServicos = o.ValorLiquidoOSServicos ?? 0,
                ValorLiquidoNotasPecas = o.ValorLiquidoNotasPecas ?? 0, ValorLiquidoNotasServicos = o.ValorLiquidoNotasServicos ?? 0, ValorIntegrado = o.ValorIntegrado ?? 0,
                NumeroDePendencias = c.NumeroDePendencias ?? 0
            };
    }
}
