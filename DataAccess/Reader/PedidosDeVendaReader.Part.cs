/*
 * Builds a deferred query with one sales-order row per order, joined to its company and client,
 * and totals the order's items through correlated subqueries. Nothing runs until another member of
 * the class enumerates or narrows QueryPedidos.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class PedidosDeVendaReader
    {
        /// <summary>Cada pedido de venda com empresa, cliente e a quantidade e o valor somados dos seus itens.</summary>
        private IQueryable<PedidosDeVendaDTO.Pedido> QueryPedidos =>
            from pedido in Db.GetTable<PedidoDeVendaEntity>()
            join empresa in Db.GetTable<EmpresaEntity>() on pedido.IdEmpresa equals empresa.Id
            join cliente in Db.GetTable<ClienteFornecedorEntity>() on pedido.IdCliente equals cliente.Id
            let itens = Db.GetTable<ItemDePedidoDeVendaEntity>().Where(i => i.IdPedido == pedido.Id)
            select new PedidosDeVendaDTO.Pedido
            {
                // The casts to decimal? let Sum return null for an order with no items, and ?? 0
                // turns that null into zero. The inner joins drop orders whose company or client
                // row is missing.
                Id = pedido.Id, NumeroDoPedido = pedido.NumeroDoPedido, DataDeEmissao = pedido.DataDeEmissao, IdEmpresa = pedido.IdEmpresa, NomeDaEmpresa = empresa.Nome,
                IdCliente = pedido.IdCliente, NomeDoCliente = cliente.Nome, Quantidade = itens.Sum(i => (decimal?)i.Quantidade) ?? 0, Valor = itens.Sum(i => (decimal?)i.Valor) ?? 0
            };
    }
}
