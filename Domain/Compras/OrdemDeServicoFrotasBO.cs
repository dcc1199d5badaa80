/*
 * Holds a fleet service order: its billing, commitment and rebate fields, plus a list of nested
 * Orcamento records, each with its own supplier, parts, services and total values.
 * AdicionaOrcamentos adds a batch of Orcamento records to that list. If the list has been set to
 * null, it is recreated first, so callers can fill the order in one or more batches.
 */
namespace Domain.Compras
{
    public class OrdemDeServicoFrotasBO : Domain.BasicBO
    {
        /// <summary>
        /// Starts as an empty list, so AdicionaOrcamentos and readers can use it at once. The
        /// public setter lets callers replace it, even with null, and AdicionaOrcamentos copes with
        /// that.
        /// </summary>
        public System.Collections.Generic.List<Domain.Compras.OrdemDeServicoFrotasBO.Orcamento> Orcamentos { get; set; } = new System.Collections.Generic.List<Domain.Compras.OrdemDeServicoFrotasBO.Orcamento>();
        public string CnpjDoCliente { get; set; }
        public string CnpjDoOrgaoDoEmpenho { get; set; }
        public System.DateTime DataDeFaturamento { get; set; }
        public string FormaDePagamento { get; set; }
        public int Id { get; set; }
        public int IdCliente { get; set; }
        public int? Medicao { get; set; }
        public string NomeCentroDeCusto { get; set; }
        public string NomeDepartamento { get; set; }
        public string NomeOrgao { get; set; }
        public string NomeUnidade { get; set; }
        public string NumeroDaDotacao { get; set; }
        public string NumeroDaNotaDeEmpenho { get; set; }
        public int NumeroDaOS { get; set; }
        public int? NumeroDoOrcamento { get; set; }
        public decimal PercentagemDeRebatePecas { get; set; }
        public decimal PercentagemDeRebateServicos { get; set; }
        public string PlacaOuIdentificacao { get; set; }
        public int Sequencia { get; set; }
        public string SituacaoOS { get; set; }
        public byte[] TimeStamp { get; set; }
        public System.Guid Uid { get; set; }
        public decimal ValorDasPecas { get; set; }
        public decimal ValorDescontoContratualPecas { get; set; }
        public decimal ValorDescontoContratualServicos { get; set; }
        public decimal ValorDosServicos { get; set; }
        public decimal ValorTotal { get; set; }

        /// <summary>
        /// One budget line of the order. IdOrdem and NumeroDaOS link it back to the order, but
        /// AdicionaOrcamentos does not fill them in.
        /// </summary>
        public class Orcamento : Domain.BasicBO
        {
            public string CnpjDoFornecedor { get; set; }
            public int Id { get; set; }
            public int IdCliente { get; set; }
            public int? IdFornecedor { get; set; }
            public int IdOrdem { get; set; }
            public int? Medicao { get; set; }
            public int NumeroDaOS { get; set; }
            public int NumeroDoOrcamento { get; set; }
            public int Sequencia { get; set; }
            public decimal ValorDasPecas { get; set; }
            public decimal ValorDosServicos { get; set; }
            public decimal ValorTotal { get; set; }
        }
    
        /// <summary>
        /// Appends every item of itens in order and keeps duplicates. A null itens makes
        /// List.AddRange throw ArgumentNullException.
        /// </summary>
        public void AdicionaOrcamentos(System.Collections.Generic.IEnumerable<Domain.Compras.OrdemDeServicoFrotasBO.Orcamento> itens)
        {
            (Orcamentos ?? (Orcamentos = new System.Collections.Generic.List<Domain.Compras.OrdemDeServicoFrotasBO.Orcamento>())).AddRange(itens);
        }
    }
}
