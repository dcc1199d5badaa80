/*
 * Checks for a billable item. It records which documents the item requires (PDF or XML invoice,
 * external service request, service authorization), its parts and services values, and its
 * invoices. Each invoice carries attached file ids and justification counts per document kind.
 */
namespace DataTransfer.DTO
{
    public class VerificacaoDeFaturavelDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.VerificacaoDeFaturavelDTO.NotaFiscal> NotasFiscais { get; set; }
        public bool ExigeNotaFiscalEmPdf { get; set; }
        public bool ExigeNotaFiscalEmXml { get; set; }
        public bool ExigeRequisicaoDeServicoExterno { get; set; }
        public bool ExigeAutorizacaoDeServico { get; set; }
        public decimal? ValorPecas { get; set; }
        public decimal? ValorServicos { get; set; }

        public class NotaFiscal
        {
            public int IdNota { get; set; }
            public int NumeroDaNota { get; set; }
            public System.DateTime DataDeEntrada { get; set; }
            public string NomeDoFornecedor { get; set; }
            public string CnpjDoFornecedor { get; set; }
            public decimal ValorPecas { get; set; }
            public decimal ValorServicos { get; set; }
            /// <summary>
            /// Each kind of file (PDF, XML and RSE) has a file id here and a matching
            /// Justificativas count below.
            /// </summary>
            public int? IdArquivoPdf { get; set; }
            public int? IdArquivoXml { get; set; }
            public int? IdArquivoRSE { get; set; }
            public int JustificativasPdf { get; set; }
            public int JustificativasXml { get; set; }
            public int JustificativasRse { get; set; }
        }
    }
}
