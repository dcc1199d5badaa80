/*
 * Summary row of a supplier note: supplier, issue and entry dates, number and series, net value
 * and access key.
 */
using System;
namespace DataTransfer.Proxy
{
    public class NotaFiscalDeFornecedorProxy
    {
        public int Id { get; set; }
        /// <summary>
        /// Nullable, so a row may carry no company.
        /// </summary>
        public int? IdEmpresa { get; set; }
        public int IdFornecedor { get; set; }
        public string NomeDoFornecedor { get; set; }
        public DateTime DataDeEmissao { get; set; }
        public DateTime DataDeEntrada { get; set; }
        public int NumeroNotaFiscal { get; set; }
        public string SerieNotaFiscal { get; set; }
        public decimal ValorLiquido { get; set; }
        public string ChaveDeAcesso { get; set; }
    }
}
