/*
 * Maps each row of view_ContaAPagarVinculadaAFaturavel to this class for LINQ to SQL queries. No
 * property is a primary key, so the type serves reads only and LINQ to SQL keeps no identity cache
 * for it.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    /// <summary>
    /// UpdateCheck.Never keeps every column out of the optimistic-concurrency check that LINQ to
    /// SQL would otherwise add to UPDATE statements.
    /// </summary>
    [Table(Name = "view_ContaAPagarVinculadaAFaturavel")]
    public class ContaAPagarVinculadaAFaturavelDBView
    {
        /// <summary>
        /// With no key, nothing in the mapping makes IdContaAPagar unique across the rows returned.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaAPagar { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpresa { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaEmpresa { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCliente { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoCliente { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoFornecedor { get; set; }

        /// <summary>
        /// Read as string, so whatever formatting the view returns, such as separators, is kept as
        /// it is.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string CnpjDoFornecedor { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDocumento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDoPedido { get; set; }

        /// <summary>
        /// DataEmissao and DataVencimento are non-nullable DateTime, so a NULL in either column
        /// makes materialization throw.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataEmissao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataVencimento { get; set; }

        /// <summary>
        /// NumeroParcela is text, so ordering by it sorts by characters: "10" comes before "2".
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroParcela { get; set; }

        /// <summary>
        /// From here down the amounts are decimal, so sums stay exact in base 10, and none of them
        /// is nullable.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorPrincipal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorPago { get; set; }

        /// <summary>
        /// DateTime? is the only nullable type in this class, so a NULL from the view reads as null
        /// here instead of throwing.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataDoUltimoPagamento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorRecebido { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorFaturado { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorFaturamentoAutorizado { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorAguardandoAutorizacao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorAguardandoEncaminhamento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorRecebidoPorAdiantamento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorBrutoNotasFiscais { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorLiquidoNotasFiscais { get; set; }
    }
}
