/*
 * Reads fleet service orders from the fleet order view in two deferred queries. One returns the
 * order details with client and supplier names. The other returns the supplier invoices entered
 * against the order's parts or services purchase items. Both stay IQueryable so callers can filter
 * them, for example by order id, before anything is read.
 */
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class OrdemDeServicoFrotasReader
    {
        /// <summary>
        /// Client and supplier come from the same ClienteFornecedor table through left joins. An
        /// order without a matching client or supplier still yields a row, with that name left null
        /// by the query.
        /// </summary>
        private IQueryable<OrdemDeServicoFrotasDTO> QueryOrdem =>
            from ordem in Db.GetTable<OrdemDeServicoFrotasDBView>()
            join cliente in Db.GetTable<ClienteFornecedorEntity>() on ordem.IdCliente equals cliente.Id into clientes
            from cliente in clientes.DefaultIfEmpty()
            join fornecedor in Db.GetTable<ClienteFornecedorEntity>() on ordem.IdFornecedor equals fornecedor.Id into fornecedores
            from fornecedor in fornecedores.DefaultIfEmpty()
            select new OrdemDeServicoFrotasDTO
            {
                // Null money columns from the view become 0. ValorLiquidoDasNotas adds the parts
                // and services invoice totals after that substitution: parts 100 and services null
                // gives 100, not null.
                DetalhesDaOrdem = new OrdemDeServicoFrotasDTO.Ordem
                {
                    Id = ordem.IdOrdemDeServico, Uid = ordem.UIdOrdemDeServico, NumeroDaOS = ordem.NumeroDaOS, Medicao = ordem.Medicao, NumeroDoOrcamento = ordem.NumeroDoOrcamento,
                    DataDaEntrada = ordem.DataDaEntrada, IdCliente = ordem.IdCliente, NomeDoCliente = cliente.Nome, IdFornecedor = ordem.IdFornecedor, NomeDoFornecedor = fornecedor.Nome,
                    SituacaoOS = ordem.SituacaoOS, PlacaOuIdentificacao = ordem.PlacaOuIdentificacao, IdOrdemDeCompra = ordem.IdOrdemDeCompra,
                    ValorLiquidoPecas = ordem.ValorLiquidoOSPecas ?? 0, ValorLiquidoServicos = ordem.ValorLiquidoOSServicos ?? 0,
                    ValorLiquidoDasNotas = (ordem.ValorLiquidoNotasPecas ?? 0) + (ordem.ValorLiquidoNotasServicos ?? 0), ValorIntegrado = ordem.ValorIntegrado ?? 0
                }
            };

        /// <summary>The supplier invoices whose items were entered against the order's purchase items (parts or services), one row per order and invoice.</summary>
        private IQueryable<OrdemDeServicoFrotasDTO.Nota> QueryNotas =>
            (from ordem in Db.GetTable<OrdemDeServicoFrotasDBView>()
             from item in Db.GetTable<ItemDeNotaFiscalDeFornecedorEntity>()
             where item.IdItemDeOrdemDeCompra != null && (item.IdItemDeOrdemDeCompra == ordem.IdItemDeOrdemDeCompraPecas || item.IdItemDeOrdemDeCompra == ordem.IdItemDeOrdemDeCompraServicos)
             join nota in Db.GetTable<NotaFiscalDeFornecedorEntity>() on item.IdNota equals nota.Id
             select new OrdemDeServicoFrotasDTO.Nota
             {
                 // The cross join with the where clause yields one row per matching invoice item.
                 // An invoice with several items against the same order, or items on both its
                 // parts and services purchase items, would repeat, and Distinct collapses those
                 // rows to one per order and invoice.
                 IdOrdem = ordem.IdOrdemDeServico, IdNota = nota.Id, DataDeEntrada = nota.DataDeEntrada, NumeroNotaFiscal = nota.NumeroNotaFiscal,
                 SerieNotaFiscal = nota.SerieNotaFiscal, ValorLiquido = nota.ValorLiquido
             }).Distinct();
    }
}
