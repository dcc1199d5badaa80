/*
 * Defines the query for purchase requisition items, left-joined to a database view of the
 * quantities ordered and approved per requisition item.
 */
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class RequisicaoDeCompraReader
    {
        /// <summary>The items of the purchase requisitions, with the quantity already ordered and approved (view_quantidadeCompradaPorItemDeRequisicao; none yet: 0).</summary>
        private IQueryable<RequisicaoDeCompraDTO.Item> QueryItens =>
            from item in Db.GetTable<ItemDeRequisicaoDeCompraEntity>()
            join comprada in Db.GetTable<QuantidadeCompradaPorItemDeRequisicaoDBView>() on item.Id equals comprada.IdItemDeRequisicao into compradas
            from comprada in compradas.DefaultIfEmpty()
            select new RequisicaoDeCompraDTO.Item
            {
                // The left join leaves comprada null for items with no purchases. Casting to
                // decimal? and coalescing turns this into 0, so an item never ordered shows
                // QuantidadePedida 0 and QuantidadeAprovada 0 instead of being dropped.
                Id = item.Id, IdRequisicaoDeCompra = item.IdRequisicaoDeCompra, IdItemDeEstoque = item.IdItemDeEstoque, IdItemDeImobilizado = item.IdItemDeImobilizado,
                IdUnidadeDeMedida = item.IdUnidadeDeMedida, NomeDoItem = item.NomeDoItem, Referencia = item.Referencia, ReferenciaAlternativa = item.ReferenciaAlternativa,
                Aplicacao = item.Aplicacao, Destino = item.Destino, Prioridade = item.Prioridade, Observacoes = item.Observacoes, Quantidade = item.Quantidade,
                QuantidadePedida = (decimal?)comprada.QuantidadePedida ?? 0, QuantidadeAprovada = (decimal?)comprada.QuantidadeAprovada ?? 0
            };
    }
}
