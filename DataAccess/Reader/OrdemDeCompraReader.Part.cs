/*
 * Builds three deferred queries over the purchase-order tables: the order headers, their items,
 * and the links from each order item to the requisition items it came from. Each property returns
 * an IQueryable, so nothing is read until a caller adds its filters and enumerates.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class OrdemDeCompraReader
    {
        /// <summary>
        /// Each access builds a fresh query with one row per order. Callers narrow it, for example
        /// by IdOrdem, before enumerating.
        /// </summary>
        private IQueryable<OrdemDeCompraDTO> QueryOrdens =>
            from ordem in Db.GetTable<OrdemDeCompraEntity>()
            select new OrdemDeCompraDTO
            {
                IdOrdem = ordem.Id,
                IdEmpresa = ordem.IdEmpresa,
                IdFornecedor = ordem.IdFornecedor,
                IdMoeda = ordem.IdMoeda,
                DataDeElaboracao = ordem.DataDeElaboracao
            };

        private IQueryable<OrdemDeCompraDTO.Item> QueryItens =>
            from item in Db.GetTable<ItemDeOrdemDeCompraEntity>()
            select new OrdemDeCompraDTO.Item
            {
                Id = item.Id,
                IdOrdem = item.IdOrdem,
                IdItemDeEstoque = item.IdItemDeEstoque,
                IdUnidadeDeMedida = item.IdUnidadeDeMedida,
                Quantidade = item.Quantidade,
                PrecoUnitario = item.PrecoUnitario
            };

        /// <summary>
        /// IdOrdem comes from the joined order item, so origins can be filtered by order. Because
        /// the join is inner, an origin whose IdItemDeOrdem matches no item is left out.
        /// </summary>
        private IQueryable<OrigemDeItem> QueryOrigens =>
            from origem in Db.GetTable<OrigemDeItemDeOrdemDeCompraEntity>()
            join item in Db.GetTable<ItemDeOrdemDeCompraEntity>() on origem.IdItemDeOrdem equals item.Id
            select new OrigemDeItem
            {
                Id = origem.Id,
                IdOrdem = item.IdOrdem,
                IdItemDeOrdem = origem.IdItemDeOrdem,
                IdItemDeRequisicao = origem.IdItemDeRequisicao,
                Quantidade = origem.Quantidade
            };
    }
}
