/*
 * Summarises advances for one supplier and company: the amount given to the supplier itself, plus
 * totals and per-item breakdowns for advances to other CNPJs and from other companies.
 */
namespace DataTransfer.DTO
{
    public class SumarioDeAdiantamentosAFornecedorDTO
    {
        public int IdContaContabil { get; set; }
        public int IdContaDeAdiantamento { get; set; }
        public decimal ValorAdiantamentosAoFornecedor { get; set; }
        /// <summary>
        /// This total is stored beside the AdiantamentosAOutrosCnpjs list, and nothing here keeps
        /// the two in step, so whoever fills one must fill the other.
        /// </summary>
        public decimal ValorAdiantamentosAOutrosCnpjs { get; set; }
        public decimal ValorAdiantamentosDeOutrasEmpresas { get; set; }

        public System.Collections.Generic.List<DataTransfer.DTO.SumarioDeAdiantamentosAFornecedorDTO.Item> AdiantamentosAOutrosCnpjs { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.SumarioDeAdiantamentosAFornecedorDTO.Item> AdiantamentosDeOutrasEmpresas { get; set; }
        public int IdEmpresa { get; set; }
        public int IdFornecedor { get; set; }

        public class Item
        {
            public int IdContaDeAdiantamento { get; set; }
            public int IdEmpresa { get; set; }
            public int IdFornecedor { get; set; }
            public string RaizDoCnpj { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
