/*
 * Maps rows of the view_frotas_integracao_os view onto LINQ to SQL objects, one per row. Each
 * carries a service order's client and empenho identifiers, billing date, amounts split into parts
 * and services, department, unit and cost centre, and payment form.
 */
using System;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    /// <summary>
    /// No primary key is declared, so rows from this view can be queried but not submitted back as
    /// changes.
    /// </summary>
    [Table(Name = "view_frotas_integracao_os")]
    public class IntegracaoOSFrotasDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCliente { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string CnpjDoCliente { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NumeroDaOS { get; set; }

        /// <summary>
        /// Medicao and NumeroDoOrcamento are nullable here, so an order without them still loads,
        /// while NumeroDaOS must never be NULL.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? Medicao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NumeroDoOrcamento { get; set; }

        /// <summary>
        /// The CNPJ, nota de empenho and dotação fields are strings, so their formatting is kept
        /// exactly as the view returns it.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string CnpjDoOrgaoDoEmpenho { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDaNotaDeEmpenho { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDaDotacao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataDeFaturamento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorTotal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDasPecas { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDosServicos { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string SituacaoDaOS { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDepartamento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeUnidade { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeCentroDeCusto { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string PlacaOuIdentificacao { get; set; }

        /// <summary>
        /// Sequencia and the Rebaite and Prejuizo amounts are non-nullable, so the view must supply
        /// a value in every row for loading to succeed.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int Sequencia { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal RebaitePecas { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal RebaiteServicos { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorPrejuizoPecas { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorPrejuizoServicos { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string FormaPgto { get; set; }
    }
}
