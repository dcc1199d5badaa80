/*
 * Maps rows of view_PartidaContabilDeContaAReceber for LINQ to SQL queries, one property per view
 * column, matched by name. UpdateCheck.Never excludes every column from concurrency checks. No
 * column is a primary key, so the rows are only read.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using MobileDataTransfer;

namespace DataAccess.DBView
{
	[Table(Name = "view_PartidaContabilDeContaAReceber")]
	public class PartidaContabilDeContaAReceberDBView
	{
		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdContaAReceber { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdLancamento { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdPartida { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdContaContabil { get; set; }

		/// <summary>
		/// This Id and the three that follow are nullable, so a row that lacks any of them loads
		/// with null there. The earlier Ids, Natureza's neighbour Valor and the other non-nullable
		/// members need a value in every row.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
		public int? IdClienteFornecedor { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int? IdUnidadeDeNegocio { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int? IdCentroDeCusto { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int? IdImovelRural { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string Natureza { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal Valor { get; set; }
	}
}
