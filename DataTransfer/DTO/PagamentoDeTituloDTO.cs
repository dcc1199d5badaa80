/*
 * One payment of a payable account. Its value is split into principal, interest, fine, other
 * additions, discounts and exchange variation, beside the amount paid. Nothing here computes
 * ValorPago from these parts.
 */
namespace DataTransfer.DTO
{
    public class PagamentoDeTituloDTO
    {
        public int Id { get; set; }
        /// <summary>
        /// Row version bytes carried along with the record.
        /// </summary>
        public byte[] TimeStamp { get; set; }
        public int IdContaAPagar { get; set; }
        public System.DateTime DataPagamento { get; set; }
        public string FormaPagamento { get; set; }
        public int? IdContaCorrente { get; set; }
        public int? IdMovimentacaoFinanceira { get; set; }
        public string NumeroCheque { get; set; }
        public string NumeroComprovante { get; set; }
        public decimal ValorPrincipal { get; set; }
        public decimal ValorDosJuros { get; set; }
        public decimal ValorDaMulta { get; set; }
        public decimal ValorDeOutrosAcrescimos { get; set; }
        public decimal ValorDosDescontos { get; set; }
        public decimal ValorDaVariacaoCambial { get; set; }
        public decimal ValorPago { get; set; }

    }
}
