/*
 * Holds one stock item's consolidated input demand: area, quantity and total cost.
 */
namespace DataTransfer.DTO
{
    public class DemandaConsolidadaDeInsumoDTO
    {
        public decimal Area { get; set; }
        public decimal CustoTotal { get; set; }
        public int IdItemDeEstoque { get; set; }
        public decimal Quantidade { get; set; }
    }
}
