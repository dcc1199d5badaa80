/*
 * Maps rows of view_FolhaDePagamento to a LINQ to SQL class, one property per view column, matched
 * by name. UpdateCheck.Never on every column keeps all of them out of optimistic concurrency
 * checks. Because no column is a primary key, the data context can only query these rows.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using MobileDataTransfer;

namespace DataAccess.DBView
{
	[Table(Name = "view_FolhaDePagamento")]
	public class FolhaDePagamentoDBView
	{
		[Column(UpdateCheck = UpdateCheck.Never)]
		public int Id { get; set; }

		/// <summary>
		/// Mapped as an ordinary binary column, not as a version column, so it is only read and
		/// plays no part in change detection.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never)]
		public byte[] TimeStamp { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdEmpresa { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdCentroDeCusto { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int? IdUnidadeDeNegocio { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int IdAnoAgricola { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string Categoria { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public DateTime DataDeReferencia { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public DateTime DataDeLancamento { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string Historico { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string NomeDaEmpresa { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string NomeDoAnoAgricola { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string NomeDoCentroDeCusto { get; set; }

		/// <summary>
		/// DbType declares the view column as smallint while the property is Boolean, so LINQ to
		/// SQL converts the value when a row is loaded.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never, DbType = "smallint")]
		public Boolean ContemProventos { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal ValorTotalLiquido { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string MatriculaCEI { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int? IdFuncionario { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public int? IdImovelRural { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string NomeDoFuncionario { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public string DescricaoDoImovel { get; set; }

		/// <summary>
		/// Uses the same smallint-to-Boolean mapping as ContemProventos.
		/// </summary>
		[Column(UpdateCheck = UpdateCheck.Never, DbType = "smallint")]
		public Boolean IsConferida { get; set; }

		[Column(UpdateCheck = UpdateCheck.Never)]
		public decimal? ValorPago { get; set; }
	}
}
