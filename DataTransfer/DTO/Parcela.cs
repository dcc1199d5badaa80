/*
 * One instalment of a purchase order, with its own Id, number, due date and value.
 */
namespace DataTransfer.DTO
{
    public class Parcela
    {
        public System.DateTime DataVencimento { get; set; }
        public int IdOrdemDeCompra { get; set; }
        public int IdParcela { get; set; }
        public int NumeroParcela { get; set; }
        public decimal Valor { get; set; }
    }
}
