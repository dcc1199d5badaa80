using System.Collections.Generic;

namespace DataAccess.IntegracaoFrotasReader
{
    /// <summary>A fleet service order of a client as the fleet system reads it back: the order imported from it and the sales invoices that billed
    /// its parts and its services. (Declared here, not in DataTransfer.IntegracaoFrotas, because the reader also imports DataTransfer.DTO, whose
    /// OrdemDeServicoDTO is the agricultural order: the name would be ambiguous.)</summary>
    public class OrdemDeServicoDTO
    {
        public int Id { get; set; }
        public int NumeroDaOS { get; set; }
        public int? Medicao { get; set; }
        public int? NumeroDoOrcamento { get; set; }
        public System.DateTime DataDeFaturamento { get; set; }
        public string SituacaoOS { get; set; }
        public string PlacaOuIdentificacao { get; set; }
        public string NomeUnidade { get; set; }
        public string NomeDepartamento { get; set; }
        public string NomeCentroDeCusto { get; set; }
        public string NumeroDaNotaDeEmpenho { get; set; }
        public decimal ValorDasPecas { get; set; }
        public decimal ValorDosServicos { get; set; }
        public decimal ValorTotal { get; set; }
        public List<Nota> Notas { get; set; } = new List<Nota>();

        public class Nota
        {
            public int Id { get; set; }
            public string Numero { get; set; }
            public string Serie { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            /// <summary>"Peças" or "Serviços": which of the two stock items the fleet billing uses the invoice item is.</summary>
            public string Tipo { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
