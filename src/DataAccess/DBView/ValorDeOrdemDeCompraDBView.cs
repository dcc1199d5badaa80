/*
 * Maps rows of view_valorDeOrdemDeCompra for LINQ to SQL queries, binding IdOrdem, ValorTotal and
 * ValorAReceber to the view columns of the same names. No column is a primary key, so rows are
 * only read.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using MobileDataTransfer;
using DataTransfer;

namespace DataAccess.DBView
{
	[Table(Name = "view_valorDeOrdemDeCompra")]
	public class ValorDeOrdemDeCompraDBView
	{
		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdOrdem { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal ValorTotal { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal ValorAReceber { get; set; }
	}
}
