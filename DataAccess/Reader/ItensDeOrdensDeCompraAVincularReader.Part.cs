/*
 * Lists the purchase-order items that can still be linked: items of orders with Situacao 1, from
 * the given companies and suppliers, whose ordered quantity is above the quantity received. The
 * stock item filter is optional. The rows are ordered by order date, order and item, and each
 * carries the balance still to receive.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ItensDeOrdensDeCompraAVincularReader
    {
        /// <summary>The items of open purchase orders (Situacao 1) of the given companies and suppliers that still have a balance to receive.</summary>
        private IQueryable<ItensDeOrdensDeCompraAVincularDTO.Item> recuperaItens(IEnumerable<int> idsEmpresas, List<int> idsFornecedores, int? idItemDeEstoque)
        {
            // Turns idsEmpresas into a list once, so the caller's sequence is read a single time
            // and Contains gets a concrete list.
            var empresas = idsEmpresas.ToList();
            // Rows without an order item are excluded. The ordered quantity must be strictly
            // greater than the received one: 10 ordered and 10 received is dropped, while 10
            // ordered and 4 received stays.
            var query = Db.GetTable<ItemDeOrdemDeCompraDBView>().Where(i =>
                i.IdItemDeOrdem != null && i.Situacao == 1 && i.QuantidadePedida > i.QuantidadeRecebida &&
                empresas.Contains(i.IdEmpresa) && idsFornecedores.Contains(i.IdFornecedor));
            // When idItemDeEstoque is null, items of every stock item are kept.
            if (idItemDeEstoque != null) query = query.Where(i => i.IdItemDeEstoque == idItemDeEstoque);

            // Oldest order date first, then by order id and item id. SaldoAReceber is ordered
            // minus received: 10 - 4 = 6 in the example above.
            return query.OrderBy(i => i.DataDeElaboracao).ThenBy(i => i.IdOrdem).ThenBy(i => i.IdItemDeOrdem)
                .Select(i => new ItensDeOrdensDeCompraAVincularDTO.Item
                {
                    IdOrdem = i.IdOrdem,
                    IdItemDeOrdem = i.IdItemDeOrdem,
                    DataDeElaboracao = i.DataDeElaboracao,
                    NumeroDoPedido = i.NumeroDoPedido,
                    IdEmpresa = i.IdEmpresa,
                    NomeDaEmpresa = i.NomeDaEmpresa,
                    IdFornecedor = i.IdFornecedor,
                    NomeDoFornecedor = i.NomeDoFornecedor,
                    IdItemDeEstoque = i.IdItemDeEstoque,
                    NomeDoItem = i.NomeDoItem,
                    AbreviaturaDaUnidadeDeMedida = i.AbreviaturaDaUnidadeDeMedida,
                    QuantidadePedida = i.QuantidadePedida,
                    QuantidadeRecebida = i.QuantidadeRecebida,
                    SaldoAReceber = i.QuantidadePedida - i.QuantidadeRecebida,
                    PrecoUnitario = i.PrecoUnitario,
                    ValorLiquido = i.ValorLiquido
                });
        }
    }
}
