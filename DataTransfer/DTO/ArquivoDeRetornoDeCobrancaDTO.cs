/*
 * Carries one imported bank collection return file: its name, sequence number, recording date,
 * import date, current account and user, and one Detalhe per reported occurrence with that
 * occurrence's code, date, message and amounts.
 */
namespace DataTransfer.DTO
{
    public class ArquivoDeRetornoDeCobrancaDTO
    {
        /// <summary>
        /// Starts as an empty list, so details can be added at once; it is null only if something
        /// assigns null.
        /// </summary>
        public System.Collections.Generic.List<Detalhe> Detalhes { get; set; } = new System.Collections.Generic.List<Detalhe>();
        /// <summary>
        /// Kept as text as read from the file, unlike DataDaImportacao, which is a DateTime.
        /// </summary>
        public string DataDaGravacao { get; set; }
        public System.DateTime DataDaImportacao { get; set; }
        public int Id { get; set; }
        public int IdContaCorrente { get; set; }
        public int IdUsuario { get; set; }
        public string Nome { get; set; }
        public int Sequencia { get; set; }

        public class Detalhe
        {
            public string CodigoDaOcorrencia { get; set; }
            /// <summary>
            /// Also text, not parsed into a date here.
            /// </summary>
            public string DataDaOcorrencia { get; set; }
            public string Descricao { get; set; }
            /// <summary>
            /// Null when the occurrence has no type.
            /// </summary>
            public int? IdTipo { get; set; }
            /// <summary>
            /// Separates payment occurrences from the others.
            /// </summary>
            public bool IsPagamento { get; set; }
            public string Mensagem { get; set; }
            public string NossoNumero { get; set; }
            public decimal ValorAbatimento { get; set; }
            public decimal ValorDesconto { get; set; }
            public decimal ValorJuros { get; set; }
            public decimal ValorMulta { get; set; }
            public decimal ValorOutrosAcrescimos { get; set; }
            public decimal ValorPrincipal { get; set; }
        }
    }
}
