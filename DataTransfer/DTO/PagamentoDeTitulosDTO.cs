/*
 * A batch of title payments that share one date, payment form, voucher, cheque and drawn account.
 * Each Pagamento holds the amounts for one title. Pagamentos starts as an empty list, so items can
 * be added to a new instance without a null check.
 */
namespace DataTransfer.DTO
{
    public class PagamentoDeTitulosDTO
    {
        public string NumeroDoComprovante { get; set; }
        public string NumeroDoCheque { get; set; }
        public int? IdContaSacada { get; set; }
        public System.DateTime DataDePagamento { get; set; }
        public string FormaDePagamento { get; set; }
        public System.Collections.Generic.List<Pagamento> Pagamentos { get; set; } = new System.Collections.Generic.List<Pagamento>();

        /// <summary>A baixa de um título do lote.</summary>
        public class Pagamento
        {
            public int Id { get; set; }
            public int IdContaAPagar { get; set; }
            /// <summary>
            /// Not nullable here, unlike in PagamentoDeTituloDTO, so an unset value reads as zero.
            /// </summary>
            public int IdMovimentacaoFinanceira { get; set; }
            public int? IdNotificacao { get; set; }
            public decimal ValorPrincipal { get; set; }
            public decimal ValorDosJuros { get; set; }
            public decimal ValorDaMulta { get; set; }
            public decimal ValorDeOutrosAcrescimos { get; set; }
            public decimal ValorDaVariacaoCambial { get; set; }
            public decimal ValorDosDescontos { get; set; }
            public decimal ValorParaPagamento { get; set; }
            public decimal ValorBaixaProvisaoJuros { get; set; }
        }
    }
}
