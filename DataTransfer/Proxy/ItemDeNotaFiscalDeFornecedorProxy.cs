/*
 * One item of a supplier invoice, flattened together with its invoice. It carries the invoice's
 * number, series, entry date, company and supplier, plus the stock item, quantity, unit and net
 * values, and an optional debit account and cost centre.
 */
using System;
namespace DataTransfer.Proxy
{
    public class ItemDeNotaFiscalDeFornecedorProxy
    {
        public int IdNota { get; set; }
        public int IdItem { get; set; }
        public DateTime DataDeEntrada { get; set; }
        public int NumeroNotaFiscal { get; set; }
        public string SerieNotaFiscal { get; set; }
        public int? IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
        public int IdFornecedor { get; set; }
        public string NomeDoFornecedor { get; set; }
        public int? IdItemDeEstoque { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorUnitario { get; set; }
        public decimal ValorLiquido { get; set; }
        public int? IdContaDebito { get; set; }
        public int? IdCentroDeCusto { get; set; }
    }
}
