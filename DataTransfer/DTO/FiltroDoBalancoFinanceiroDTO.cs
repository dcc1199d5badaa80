/*
 * Financial balance over a basic period created up front and a company list that starts null.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoBalancoFinanceiroDTO
    {
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; }
        public BasicPeriodoDTO Periodo { get; set; } = new BasicPeriodoDTO();
    }
}
