using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class BateladaDeRacaoReader
    {
        /// <summary>Each destination of a batch (the feed-order item it went to), with the batch's production date, and the loading-order item that took it, when one did.</summary>
        IQueryable<DestinoDeBateladaDeRacaoDTO> QueryDestinos =>
            from destino in Db.GetTable<DestinoDeBateladaEntity>()
            join item in Db.GetTable<ItemDeOrdemDeCarregamentoDeRacaoEntity>()
                on new { IdBatelada = (int?)destino.IdBatelada, destino.IdItemDePedido } equals new { item.IdBatelada, item.IdItemDePedido } into itens
            from item in itens.DefaultIfEmpty()
            join batelada in Db.GetTable<BateladaDeRacaoEntity>() on destino.IdBatelada equals batelada.Id
            select new DestinoDeBateladaDeRacaoDTO
            {
                Id = destino.Id, IdBatelada = destino.IdBatelada, IdItemDePedido = destino.IdItemDePedido, Quantidade = destino.Quantidade,
                DataDeProducao = batelada.DataDeProducao,
                IdItemOrdemDeCarregamento = (int?)item.Id
            };
    }
}
