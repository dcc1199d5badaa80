/*
 * Maps rows of View_TributoEmFolhaDePagamento for LINQ to SQL queries, one property per view
 * column, matched by name. UpdateCheck.Never excludes every column from concurrency checks. No
 * column is a primary key, so the rows can only be read.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using MobileDataTransfer;

namespace DataAccess.DBView
{
	[Table(Name = "View_TributoEmFolhaDePagamento")]
	public class TributoEmFolhaDePagamentoDBView
	{
		[Column(UpdateCheck = UpdateCheck.Never)]
		public int Id { get; set; }

		/// <summary>
		/// An ordinary binary column, not a version column, so it is only read.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
		public byte[] TimeStamp { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdFolha { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdEvento { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal Valor { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string Codigo { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string Nome { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string Categoria { get; set; }

		/// <summary>
		/// Each row carries two account groups, debit and then credit. Each group has an Id, a
		/// CodigoReduzido and a Nome, and all six members are non-nullable.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdContaDebito { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int CodigoReduzidoDaContaDebito { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string NomeDaContaDebito { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdContaCredito { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int CodigoReduzidoDaContaCredito { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string NomeDaContaCredito { get; set; }
	}
}
