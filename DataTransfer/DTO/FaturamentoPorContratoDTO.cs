/*
 * Pairs a contract id with the value billed under it.
 */
namespace DataTransfer.DTO
{
    public class FaturamentoPorContratoDTO
    {
        public int IdContrato { get; set; }
        public decimal ValorFaturado { get; set; }
    }
}
