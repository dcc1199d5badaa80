/*
 * Maps rows of view_RecebimentoDeContratoDeVenda for LINQ to SQL queries, binding each property to
 * the view column of the same name. No column is a primary key, and UpdateCheck.Never excludes all
 * of them from concurrency checks.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using MobileDataTransfer;
using DataTransfer;

namespace DataAccess.DBView
{
	[Table(Name = "view_RecebimentoDeContratoDeVenda")]
	public class RecebimentoDeContratoDeVendaDBView
	{
		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdContrato { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public DateTime Data { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string Origem { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string NomeDaContaCorrente { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal Valor { get; set; }
	}
}
