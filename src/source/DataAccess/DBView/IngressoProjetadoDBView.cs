/*
 * Maps rows of view_ingressoProjetado for LINQ to SQL reads, with the same shape as
 * DesembolsoProjetadoDBView except that IdCliente replaces IdFornecedor, SaldoAReceber replaces
 * SaldoAPagar, and no IdContaAPagar exists.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "view_ingressoProjetado")]
    public class IngressoProjetadoDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataFluxoDeCaixa { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpresa { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCliente { get; set; }

        /// <summary>
        /// IdUnidadeDeNegocio is int?, so rows without a unit read as null and a filter must test
        /// for null.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdUnidadeDeNegocio { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaContabil { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaMae { get; set; }

        /// <summary>
        /// The three amounts are non-nullable decimal and throw on NULL.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal SaldoAReceber { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDaPartida { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDoLancamento { get; set; }
    }
}
