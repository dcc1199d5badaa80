/*
 * Maps rows of the view_frotas_integracao_orcamentos view onto LINQ to SQL objects, one per budget
 * of a service order, with client and supplier identifiers and the budget's total, parts and
 * services amounts.
 */
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "view_frotas_integracao_orcamentos")]
    public class IntegracaoOrcamentoFrotasDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCliente { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string CnpjDoCliente { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NumeroDaOS { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? Medicao { get; set; }

        /// <summary>
        /// Unlike the other service order views, NumeroDoOrcamento is non-nullable here, so every
        /// row must carry a budget number or loading it fails.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NumeroDoOrcamento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdFornecedor { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string CnpjDoFornecedor { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorTotal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDasPecas { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDosServicos { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int Sequencia { get; set; }
    }
}
