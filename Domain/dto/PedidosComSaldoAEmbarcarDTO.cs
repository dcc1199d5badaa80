/*
 * Wraps a list of PedidoDeRacao entities, and the list starts null, not empty.
 */
namespace Domain.dto
{
    public class PedidosComSaldoAEmbarcarDTO
    {
        public System.Collections.Generic.List<Domain.entity.PedidoDeRacao> Pedidos { get; set; }
    }
}
