/*
 * Holds data only and computes nothing. Notas and Pendencias stay null until a caller assigns
 * them, so code that reads them has to allow for null. DetalhesDaOrdem keeps the order's header
 * and its value totals apart from the invoice list.
 */
namespace DataTransfer.DTO
{
    /// <summary>One service order of the fleet system: its details, the supplier invoices entered for it and what is still pending.</summary>
    public class OrdemDeServicoFrotasDTO
    {
        public Ordem DetalhesDaOrdem { get; set; }
        /// <summary>
        /// The element type is written with its full name, but it is the same nested Nota declared
        /// below.
        /// </summary>
        public System.Collections.Generic.List<DataTransfer.DTO.OrdemDeServicoFrotasDTO.Nota> Notas { get; set; }
        public System.Collections.Generic.List<string> Pendencias { get; set; }

        public class Ordem
        {
            public int Id { get; set; }
            public System.Guid Uid { get; set; }
            public int NumeroDaOS { get; set; }
            /// <summary>
            /// Medicao, NumeroDoOrcamento and IdFornecedor are nullable, so when one of them is
            /// missing it reads as null, not zero.
            /// </summary>
            public int? Medicao { get; set; }
            public int? NumeroDoOrcamento { get; set; }
            public System.DateTime DataDaEntrada { get; set; }
            public int IdCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public int? IdFornecedor { get; set; }
            public string NomeDoFornecedor { get; set; }
            public string SituacaoOS { get; set; }
            public string PlacaOuIdentificacao { get; set; }
            public int IdOrdemDeCompra { get; set; }
            public decimal ValorLiquidoPecas { get; set; }
            public decimal ValorLiquidoServicos { get; set; }
            public decimal ValorLiquidoDasNotas { get; set; }
            public decimal ValorIntegrado { get; set; }
        }

        public class Nota
        {
            public int IdOrdem { get; set; }
            public int IdNota { get; set; }
            public System.DateTime DataDeEntrada { get; set; }
            public int NumeroNotaFiscal { get; set; }
            public string SerieNotaFiscal { get; set; }
            public decimal ValorLiquido { get; set; }
        }
    }
}
