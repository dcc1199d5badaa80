/*
 * Records one collection occurrence read from an imported file: the file name and sequence, the
 * bank account it belongs to, the occurrence code, description and message, and the receivable it
 * matches, if any.
 */
namespace DataTransfer.DTO
{
    public class OcorrenciaDeCobrancaDTO
    {
        public string Codigo { get; set; }
        public System.DateTime DataDaGravacao { get; set; }
        public System.DateTime DataDaImportacao { get; set; }
        public System.DateTime DataDaOcorrencia { get; set; }
        public System.DateTime? DataDeVencimento { get; set; }
        public string Descricao { get; set; }
        public int Id { get; set; }
        public int IdArquivo { get; set; }
        /// <summary>
        /// IdContaAReceber is null when the occurrence has no linked receivable; Valor,
        /// DataDeVencimento, IdOrigem and IdTipo are optional in the same way.
        /// </summary>
        public int? IdContaAReceber { get; set; }
        public int IdContaCorrente { get; set; }
        public int? IdOrigem { get; set; }
        public int? IdTipo { get; set; }
        public bool IsPagamento { get; set; }
        public string Mensagem { get; set; }
        public string NomeDoArquivo { get; set; }
        public string NomeDoCliente { get; set; }
        public string NossoNumero { get; set; }
        public string NumeroDaContaCorrente { get; set; }
        public int SequenciaDoArquivo { get; set; }
        public string SituacaoDeRegistro { get; set; }
        public decimal? Valor { get; set; }
    }
}
