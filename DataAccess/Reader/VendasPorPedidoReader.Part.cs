/*
 * Defines the query behind the sales-by-order report: each sales order item joined to its order,
 * company, client and stock item.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class VendasPorPedidoReader
    {
        /// <summary>Uma linha por item de pedido de venda, com empresa, cliente e item de estoque.</summary>
        IQueryable<VendasPorPedidoDTO.Pedido> QueryPedidos =>
            from pedido in Db.GetTable<PedidoDeVendaEntity>()
            join item in Db.GetTable<ItemDePedidoDeVendaEntity>() on pedido.Id equals item.IdPedido
            join empresa in Db.GetTable<EmpresaEntity>() on pedido.IdEmpresa equals empresa.Id
            join cliente in Db.GetTable<ClienteFornecedorEntity>() on pedido.IdCliente equals cliente.Id
            join estoque in Db.GetTable<ItemDeEstoqueEntity>() on item.IdItemDeEstoque equals estoque.Id
            select new VendasPorPedidoDTO.Pedido
            {
                // All four joins are inner, so an item whose order, company, client or stock item
                // is missing is left out. An order with three items gives three rows, each
                // repeating the order's number, date, company and client.
                Id = pedido.Id, IdItemDoPedido = item.Id, NumeroDoPedido = pedido.NumeroDoPedido, DataDeEmissao = pedido.DataDeEmissao,
                IdEmpresa = pedido.IdEmpresa, NomeDaEmpresa = empresa.Nome, IdCliente = pedido.IdCliente, NomeDoCliente = cliente.Nome,
                IdItemDeEstoque = item.IdItemDeEstoque, NomeDoItemDeEstoque = estoque.Nome, Quantidade = item.Quantidade, PrecoUnitario = item.PrecoUnitario, Valor = item.Valor
            };
    }
}
