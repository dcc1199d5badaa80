/*
 * Maps rows of the database view view_EntregaRealizadaDeContrato for LINQ to SQL queries. Each
 * property binds to the view column of the same name. No column is marked as primary key, so rows
 * can be read but not inserted, updated or deleted through the data context.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using MobileDataTransfer;

namespace DataAccess.DBView
{
	[Table(Name = "view_EntregaRealizadaDeContrato")]
	public class EntregaRealizadaDeContratoDBView
	{
		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdContrato { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public DateTime Data { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string Origem { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdOrigem { get; set; }

		/// <summary>
		/// IdFatura and ValorFatura are nullable, so a NULL in the view loads as null here. A NULL
		/// in a non-nullable column such as QuantidadeNota would make loading the row throw.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
		public int? IdFatura { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string NumeroDoDocumento { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int QuantidadeNota { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int QuantidadeConfirmada { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal ValorNota { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal ValorConfirmado { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal? ValorFatura { get; set; }
	}
}
