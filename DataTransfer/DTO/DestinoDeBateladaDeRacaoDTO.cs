/*
 * Links a feed batch to an order item with a quantity and production date, and optionally to a
 * loading-order item.
 */
namespace DataTransfer.DTO
{
    public class DestinoDeBateladaDeRacaoDTO
    {
        public int Id { get; set; }
        public int IdBatelada { get; set; }
        public int IdItemDePedido { get; set; }
        public decimal Quantidade { get; set; }
        public System.DateTime DataDeProducao { get; set; }

        public int? IdItemOrdemDeCarregamento { get; set; }
    }
}
