/*
 * Maps the two columns of view_RacaoFormulada, bound by name, for LINQ to SQL queries that only
 * read these rows.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using MobileDataTransfer;

namespace DataAccess.DBView
{
	[Table(Name = "view_RacaoFormulada")]
	public class RacaoFormuladaDBView
	{
		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdItemDeEstoque { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string NomeDoItemDeEstoque { get; set; }
	}
}
