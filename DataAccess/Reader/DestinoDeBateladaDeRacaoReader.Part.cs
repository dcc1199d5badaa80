/*
 * Turns each batch destination row into a DTO carrying the batch's production date and, through a
 * left join on the pair (batch, order item), the id of a matching loading-order item. A
 * destination with no such item still appears, with a null IdItemOrdemDeCarregamento. A
 * destination whose batch row is missing drops out through the inner join, and one that matches
 * several loading items appears once per match.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class DestinoDeBateladaDeRacaoReader
    {
        /// <summary>Each batch destination (batch → feed-order item), with the batch's production date, and the loading-order item that took it, when one did.</summary>
        private IQueryable<DestinoDeBateladaDeRacaoDTO> QueryDestinos =>
            from destino in Db.GetTable<DestinoDeBateladaEntity>()
            join item in Db.GetTable<ItemDeOrdemDeCarregamentoDeRacaoEntity>()
                on new { IdBatelada = (int?)destino.IdBatelada, destino.IdItemDePedido } equals new { item.IdBatelada, item.IdItemDePedido } into itens
            from item in itens.DefaultIfEmpty()
            join batelada in Db.GetTable<BateladaDeRacaoEntity>() on destino.IdBatelada equals batelada.Id
            select new DestinoDeBateladaDeRacaoDTO
            {
                // IdItemOrdemDeCarregamento is cast to int? so that an unmatched left-join row
                // yields null.
                Id = destino.Id,
                DataDeProducao = batelada.DataDeProducao,
                IdBatelada = destino.IdBatelada,
                IdItemDePedido = destino.IdItemDePedido,
                Quantidade = destino.Quantidade,
                IdItemOrdemDeCarregamento = (int?)item.Id
            };
    }
}
