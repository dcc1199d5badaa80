/*
 * Forecast payable row: a company, a due date and an amount.
 */
namespace DataTransfer.Proxy
{
    public class PrevisaoDeContaAPagarProxy
    {
        public System.DateTime DataVencimento { get; set; }
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public decimal Valor { get; set; }

    }
}
