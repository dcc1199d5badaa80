/*
 * Holds one stock item's input demand for a given company, farm and crop, with area, quantity and
 * total cost.
 */
namespace DataTransfer.DTO
{
    public class DemandaDeInsumoDTO
    {
        public decimal Area { get; set; }
        public decimal CustoTotal { get; set; }
        public int IdCultura { get; set; }
        public int IdEmpresa { get; set; }
        public int IdFazenda { get; set; }
        public int IdItemDeEstoque { get; set; }
        public decimal Quantidade { get; set; }
    }
}
