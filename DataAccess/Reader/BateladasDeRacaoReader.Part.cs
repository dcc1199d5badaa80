/*
 * Lists each batch destination with the batch's production date and the feed order and farm it
 * went to, following a chain of inner joins from destination to batch, order item, order and farm.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class BateladasDeRacaoReader
    {
        /// <summary>Where each batch went: the feed-order item, its order and the farm that ordered it.</summary>
        IQueryable<BateladasDeRacaoDTO.Destino> QueryDestinos =>
            from destino in Db.GetTable<DestinoDeBateladaEntity>()
            join batelada in Db.GetTable<BateladaDeRacaoEntity>() on destino.IdBatelada equals batelada.Id
            join item in Db.GetTable<ItemDePedidoDeRacao>() on destino.IdItemDePedido equals item.Id
            join pedido in Db.GetTable<PedidoDeRacao>() on item.IdPedidoDeRacao equals pedido.Id
            join granja in Db.GetTable<Granja>() on pedido.IdGranja equals granja.Id
            select new BateladasDeRacaoDTO.Destino
            {
                // A missing link anywhere in that chain drops the destination from the result.
                // Quantidade is the destination's own quantity, not the batch total.
                Id = destino.Id, IdBatelada = destino.IdBatelada, DataDeProducao = batelada.DataDeProducao, IdItemDePedido = destino.IdItemDePedido,
                IdPedido = pedido.Id, IdGranja = pedido.IdGranja, NomeDaGranja = granja.Nome, Quantidade = destino.Quantidade
            };
    }
}
