/*
 * Maps rows of view_ItemDeFolhaDePagamento for LINQ to SQL queries, binding each property to the
 * view column of the same name. No column is a primary key and UpdateCheck.Never excludes every
 * column from concurrency checks, so these rows are only read.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using MobileDataTransfer;

namespace DataAccess.DBView
{
	[Table(Name = "view_ItemDeFolhaDePagamento")]
	public class ItemDeFolhaDePagamentoDBView
	{
		[Column(UpdateCheck = UpdateCheck.Never)]
		public int Id { get; set; }

		/// <summary>
		/// An ordinary binary column, not a version column.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
		public byte[] TimeStamp { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdFolha { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdContaContabil { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string Natureza { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal Valor { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int CodigoReduzido { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string NomeDaContaContabil { get; set; }
	}
}
