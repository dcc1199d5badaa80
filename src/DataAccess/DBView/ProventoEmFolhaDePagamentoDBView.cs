/*
 * Maps rows of View_ProventoEmFolhaDePagamento for LINQ to SQL queries, one property per view
 * column, matched by name. UpdateCheck.Never excludes every column from concurrency checks. No
 * column is a primary key, so rows are read-only through the context.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using MobileDataTransfer;

namespace DataAccess.DBView
{
	[Table(Name = "View_ProventoEmFolhaDePagamento")]
	public class ProventoEmFolhaDePagamentoDBView
	{
		[Column(UpdateCheck = UpdateCheck.Never)]
		public int Id { get; set; }

		/// <summary>
		/// An ordinary binary column, not a version column, so it is only read and takes no part in
		/// change detection.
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

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdContaContabil { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int CodigoReduzidoDaContaContabil { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string NomeDaContaContabil { get; set; }
	}
}
