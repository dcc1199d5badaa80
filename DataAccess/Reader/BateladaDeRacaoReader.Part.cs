using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class BateladaDeRacaoReader
    {
        /// <summary>Each destination of a batch (the feed-order item it went to) and the loading-order item that took it, when one did.</summary>
        IQueryable<DestinoDeBateladaDeRacaoDTO> QueryDestinos =>
            from destino in Db.GetTable<DestinoDeBateladaEntity>()
            join item in Db.GetTable<ItemDeOrdemDeCarregamentoDeRacaoEntity>()
                on new { IdBatelada = (int?)destino.IdBatelada, destino.IdItemDePedido } equals new { item.IdBatelada, item.IdItemDePedido } into itens
            from item in itens.DefaultIfEmpty()
            select new DestinoDeBateladaDeRacaoDTO
            {
                Id = destino.Id, IdBatelada = destino.IdBatelada, IdItemDePedido = destino.IdItemDePedido, Quantidade = destino.Quantidade,
                IdItemOrdemDeCarregamento = (int?)item.Id
            };
    }
}
