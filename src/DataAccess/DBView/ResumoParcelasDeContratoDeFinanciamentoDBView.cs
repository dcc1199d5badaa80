/*
 * Maps the three columns of view_ResumoParcelasDeContratoDeFinanciamento, bound by name, for LINQ
 * to SQL queries that only read rows, since no column is a primary key.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using MobileDataTransfer;

namespace DataAccess.DBView
{
	[Table(Name = "view_ResumoParcelasDeContratoDeFinanciamento")]
	public class ResumoParcelasDeContratoDeFinanciamentoDBView
	{
		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdContrato { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal ValorTotal { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal ValorTotalPago { get; set; }
	}
}
