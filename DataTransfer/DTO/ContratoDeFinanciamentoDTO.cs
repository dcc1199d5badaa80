/*
 * Carries a financing contract a company takes from a supplier: amount borrowed, number of
 * instalments, grace period and whether interest is paid in it, optional annual rate and first due
 * dates, frequencies of amortisation and interest payments, amortisation system, ledger accounts,
 * optional rural property and initial exchange rate. The contract comes with its instalment
 * schedule, releases, generated payables, attachments and last-update log; all but the instalments
 * use DTO types defined elsewhere.
 */
namespace DataTransfer.DTO
{
    public class ContratoDeFinanciamentoDTO
    {
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
        public int IdFornecedor { get; set; }
        public string NomeDoFornecedor { get; set; }
        public System.DateTime DataDaContratacao { get; set; }
        public string NumeroDoContrato { get; set; }
        public string Objeto { get; set; }
        public int IdMoeda { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        public int? IdCategoria { get; set; }
        public decimal ValorTomado { get; set; }
        public int NumeroDeParcelas { get; set; }
        public int Carencia { get; set; }
        public bool PagaJurosNaCarencia { get; set; }
        public decimal? TaxaAnualDeJuros { get; set; }
        public System.DateTime? DataDoPrimeiroVencimento { get; set; }
        public System.DateTime? DataDoPrimeiroVencimentoJuros { get; set; }
        public string FrequenciaAmortizacoes { get; set; }
        public string FrequenciaPgtoJuros { get; set; }
        public string SistemaDeAmortizacao { get; set; }
        public int? IdContaDebitoCapital { get; set; }
        public int? IdContaDebitoProvisaoJuros { get; set; }
        public int? IdContaCredito { get; set; }
        public int? IdImovelRural { get; set; }
        public decimal? TaxaDeCambioInicial { get; set; }
        public decimal ValorTotalDoInvestimento { get; set; }
        public string TipoDeRecurso { get; set; }
        public string Garantia { get; set; }
        public string FormaDeCobranca { get; set; }
        public System.Collections.Generic.List<ParcelaDTO> Parcelas { get; set; }
        public System.Collections.Generic.List<LiberacaoDTO> Liberacoes { get; set; }
        public System.Collections.Generic.List<ContaAPagarDTO> ContasAPagar { get; set; }
        public System.Collections.Generic.List<AnexoDTO> Anexos { get; set; }
        public LogDTO LogUltimaAtualizacao { get; set; }

        /// <summary>
        /// One scheduled instalment, placed by Sequencia and linked to the contract by IdContrato;
        /// its amounts are stored as given, and nothing here derives the instalment value from
        /// amortisation and interest.
        /// </summary>
        public class ParcelaDTO
        {
            public System.DateTime DataDeVencimento { get; set; }
            public int DiasTranscorridos { get; set; }
            public int Id { get; set; }
            public int IdContrato { get; set; }
            public decimal PercentagemDeJuros { get; set; }
            public int Sequencia { get; set; }
            public decimal ValorDaAmortizacao { get; set; }
            public decimal ValorDaPrestacao { get; set; }
            public decimal ValorDoSaldoDevedor { get; set; }
            public decimal ValorDosJuros { get; set; }
            /// <summary>
            /// Kept apart from ValorDosJuros, so the interest accrued and the interest to pay in
            /// this instalment can hold different values.
            /// </summary>
            public decimal ValorDosJurosAPagar { get; set; }
        }
    }
}
