/*
 * Maps rows of view_pedidoDeRacao for LINQ to SQL queries, binding each property to the view
 * column of the same name. Every column has UpdateCheck.Never, and none is a primary key, so the
 * data context can read these rows but cannot change them.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using MobileDataTransfer;
using DataTransfer;

namespace DataAccess.DBView
{
	[Table(Name = "view_pedidoDeRacao")]
	public class PedidoDeRacaoDBView
	{
		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdPedidoDeRacao { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdGranja { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string NomeDaGranja { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public DateTime DataDeEmissao { get; set; }

		/// <summary>
		/// Nullable, so rows without a cancellation date load with null here.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
		public DateTime? DataDeCancelamento { get; set; }

		/// <summary>
		/// Mapped as int, while the other quantity columns are decimal, so only this quantity holds
		/// whole numbers.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
		public int QuantidadePedida { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal QuantidadeAjustada { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal QuantidadeProgramada { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal QuantidadeProduzida { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal QuantidadeExpedida { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal QuantidadeRecebida { get; set; }
	}
}
