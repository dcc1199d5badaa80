/*
 * Records a receipt against a receivable, with its date, financial movement, optional bank account
 * and cheque number. The amounts are split into principal, interest, fine, other additions,
 * exchange variation and discounts.
 */
namespace Domain
{
    public class RecebimentoDeTituloBO : Domain.BasicBO
    {
        public string NumeroDoCheque { get; set; }
        /// <summary>
        /// Stored apart from its components; nothing here checks that they add up to it.
        /// </summary>
        public decimal ValorRecebido { get; set; }
        public decimal ValorDosDescontos { get; set; }
        public decimal ValorDaVariacaoCambial { get; set; }
        public decimal ValorDeOutrosAcrescimos { get; set; }
        public decimal ValorDaMulta { get; set; }
        public decimal ValorDosJuros { get; set; }
        public decimal ValorPrincipal { get; set; }
        public int? IdContaCorrente { get; set; }
        public System.DateTime DataRecebimento { get; set; }
        public int IdMovimentacaoFinanceira { get; set; }
        public int IdContaAReceber { get; set; }
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
