/*
 * Maps rows of the view_frotas_integracao_taxa_de_administracao view onto LINQ to SQL objects.
 * Each holds a client's empenho data, cost centre, reference month, billing date, active and
 * in-maintenance vehicle counts and a total amount.
 */
using System;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "view_frotas_integracao_taxa_de_administracao")]
    public class IntegracaoTaxaDeAdministracaoFrotasDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCliente { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string CnpjDoCliente { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string CnpjDoOrgaoDoEmpenho { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoCentroDeCustos { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDaNotaDeEmpenho { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDaDotacao { get; set; }

        /// <summary>
        /// Held as text rather than a date, so the month keeps whatever format the view produces
        /// and sorts as a string.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string MesDeReferencia { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataDeFaturamento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NumeroDeVeiculosAtivos { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NumeroDeVeiculosEmManutencao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorTotal { get; set; }

        /// <summary>
        /// Sequencia and SequenciaRegistro are two separate non-nullable columns. Neither is
        /// declared a key, so neither makes these rows updatable.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int Sequencia { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int SequenciaRegistro { get; set; }
    }
}
