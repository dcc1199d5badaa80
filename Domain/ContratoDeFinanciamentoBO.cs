/*
 * Holds a financing contract and its installments (Parcela). The constructor subscribes to the
 * contract's own PropertyChanged, so that when Id changes, every Parcela in the list receives it
 * as IdContrato. Each Parcela then raises its own notification through Notifica.
 */
namespace Domain
{
    public class ContratoDeFinanciamentoBO : BasicBO
    {
        public System.Collections.Generic.List<Parcela> Parcelas { get; set; } = new System.Collections.Generic.List<Parcela>();
        /// <summary>
        /// No null check: if Parcelas was set to null, this throws. Parcelas added after Id is set
        /// keep their IdContrato until Id changes again.
        /// </summary>
        public void AdicionaParcelas(System.Collections.Generic.IEnumerable<Parcela> itens) => Parcelas.AddRange(itens);
        /// <summary>
        /// The handler runs whenever this object raises PropertyChanged for Id, over the list as it
        /// stands at that moment; with Parcelas set to null it throws. For example, when Id becomes
        /// 15, every Parcela's IdContrato is set to 15.
        /// </summary>
        public ContratoDeFinanciamentoBO()
        {
            // the key given on insert goes to the items, whose entities take it through BOChanged
            PropertyChanged += (s, e) => { if (e.PropertyName == "Id") { Parcelas.ForEach(i => i.IdContrato = Id); } };
        }
        public int Carencia { get; set; }
        public System.DateTime DataDaContratacao { get; set; }
        public System.DateTime? DataDoPrimeiroVencimento { get; set; }
        public System.DateTime? DataDoPrimeiroVencimentoJuros { get; set; }
        public string FormaDeCobranca { get; set; }
        public string FrequenciaAmortizacoes { get; set; }
        public string FrequenciaPgtoJuros { get; set; }
        public string Garantia { get; set; }
        public int? IdCategoria { get; set; }
        public int? IdContaCredito { get; set; }
        public int? IdContaDebitoCapital { get; set; }
        public int? IdContaDebitoProvisaoJuros { get; set; }
        public int IdEmpresa { get; set; }
        public int IdFornecedor { get; set; }
        public int? IdImovelRural { get; set; }
        public int IdMoeda { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
        /// <summary>
        /// Stored as given; not checked against Parcelas.Count.
        /// </summary>
        public int NumeroDeParcelas { get; set; }
        public string NumeroDoContrato { get; set; }
        public string Objeto { get; set; }
        public bool PagaJurosNaCarencia { get; set; }
        public string SistemaDeAmortizacao { get; set; }
        public decimal? TaxaAnualDeJuros { get; set; }
        public decimal? TaxaDeCambioInicial { get; set; }
        public string TipoDeRecurso { get; set; }
        public decimal ValorTomado { get; set; }
        public decimal ValorTotalDoInvestimento { get; set; }

        public class Parcela : BasicBO
        {
            public System.DateTime DataDeVencimento { get; set; }
            public int DiasTranscorridos { get; set; }
            private int idContrato;
            /// <summary>
            /// Notifies on every set, even when the value is unchanged, unlike
            /// LavouraDeOrigem.IdItemDeNota.
            /// </summary>
            public int IdContrato { get => idContrato; set { idContrato = value; Notifica("IdContrato"); } }
            public decimal PercentagemDeJuros { get; set; }
            public int Sequencia { get; set; }
            public decimal ValorDaAmortizacao { get; set; }
            public decimal ValorDaPrestacao { get; set; }
            public decimal ValorDoSaldoDevedor { get; set; }
            public decimal ValorDosJuros { get; set; }
            public decimal ValorDosJurosAPagar { get; set; }
        }
    }
}
