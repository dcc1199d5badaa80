/*
 * Maps rows of view_parcelaDeContratoDeFinanciamento for LINQ to SQL queries, binding each
 * property to the view column of the same name. No column is a primary key, so rows cannot be
 * inserted, updated or deleted through the context.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
	[Table(Name = "view_parcelaDeContratoDeFinanciamento")]
	public class ParcelaDeContratoDeFinanciamentoDBView
	{
		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdContrato { get; set; }

		/// <summary>
		/// IdContaAPagar and both dates are nullable, so NULLs in the view load as null instead of
		/// making the row fail to load.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
		public int? IdContaAPagar { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public DateTime? DataVencimento { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public DateTime? DataDoUltimoPagamento { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal ValorPrincipal { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal ValorAcrescimosEDescontos { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal ValorTotal { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal ValorPrincipalPago { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal ValorTotalPago { get; set; }
	}
}
