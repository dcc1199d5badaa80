/*
 * Maps a set of database views to LINQ to SQL row classes, one class per view named in its Table
 * attribute, with each property bound to the column of the same name. Every mapped column has
 * UpdateCheck.Never and none is marked IsPrimaryKey, so the DataContext can query these rows but
 * will refuse to insert, update or delete them. The work-order class adds unmapped computed
 * properties that combine nullable amounts and turn smallint flags into booleans, evaluated in
 * memory once rows are loaded. Two ledger classes also act as their own equality comparers keyed
 * on three ids, for LINQ set operators such as Distinct.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView {
	/// <summary>
	/// Row of the work-order view. Non-nullable properties such as IdOrdemDeCompra and
	/// DataDaEntrada need the view to never return NULL there, otherwise LINQ to SQL fails while
	/// materializing the row; nullable ones may come back empty.
	/// </summary>
	[Table( Name = "view_ordemDeServicoFrotas" )]
	public class OrdemDeServicoFrotasDBView {
		/// <summary>
		/// UpdateCheck.Never keeps the column out of the WHERE clause LINQ to SQL builds for
		/// optimistic concurrency checks; the same setting is repeated on every mapped column in
		/// this file.
		/// </summary>
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int					IdOrdemDeServico { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public Guid					UIdOrdemDeServico { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int					NumeroDaOS { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int?					Medicao { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int?					NumeroDoOrcamento { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public DateTime				DataDaEntrada { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int					IdCliente { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int?					IdTipoDeEntrada { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int?					IdFornecedor { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string				SituacaoOS { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string				PlacaOuIdentificacao { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int					IdOrdemDeCompra { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int?					IdItemDeOrdemDeCompraPecas { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int?					IdItemDeOrdemDeCompraServicos { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal?				ValorBrutoOSPecas { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal?				ValorBrutoOSServicos { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal?				ValorBrutoOS { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal?				ValorBrutoOSPrejuizoPecas { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal?				ValorBrutoOSPrejuizoServicos { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal?				ValorLiquidoOSPecas { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal?				ValorLiquidoOSServicos { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal?				ValorDescontoPrejuizoPecas { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal?				ValorDescontoPrejuizoServicos { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal?				ValorBrutoNotasPecas { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal?				ValorBrutoNotasServicos { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal?				ValorLiquidoNotasPecas { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal?				ValorLiquidoNotasServicos { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal?				ValorIntegrado { get; set; }
		/// <summary>
		/// The view column is a smallint but the property is int?, so DbType tells LINQ to SQL the
		/// server type; the four Exige columns are read through the Is properties further down.
		/// </summary>
		[Column( UpdateCheck = UpdateCheck.Never, DbType = "smallint" )]
		public int?					ExigePdf { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never, DbType = "smallint" )]
		public int?					ExigeXml { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never, DbType = "smallint" )]
		public int?					ExigeRse { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never, DbType = "smallint" )]
		public int?					ExigeAutorizacaoDeServico { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public DateTime?			DataEHoraDaNotificacao { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public DateTime?			DataEHoraDaAnexacao { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string				NomeDoOrgaoDoEmpenho { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string				NomeDoDepartamento { get; set; }

		/// <summary>
		/// Has no Column attribute, so LINQ to SQL ignores it when mapping and cannot translate it
		/// inside a query; filter on it only after the rows are materialized. A missing part counts
		/// as zero, so the result is never null: parts 120.50 and services null give 120.50.
		/// </summary>
		public decimal? ValorLiquidoOS				=> ( ValorLiquidoOSPecas ?? 0 ) + ( ValorLiquidoOSServicos ?? 0 );
		/// <summary>
		/// Unlike the sums around it, a null gross value stays null because the lifted subtraction
		/// propagates it, while a null discount counts as zero: gross 200 and discount null give
		/// 200, gross null gives null.
		/// </summary>
		public decimal? ValorLiquidoOSPrejuizoPecas     => ValorBrutoOSPrejuizoPecas      - ( ValorDescontoPrejuizoPecas     ?? 0 );
		public decimal? ValorLiquidoOSPrejuizoServicos  => ValorBrutoOSPrejuizoServicos   - ( ValorDescontoPrejuizoServicos  ?? 0 );
		/// <summary>
		/// Same shape as ValorLiquidoOS: each missing part becomes zero before adding, so bruto
		/// pecas null and servicos 80 give 80, never null.
		/// </summary>
		public decimal? ValorBrutoNotas				=> ( ValorBrutoNotasPecas ?? 0 ) + ( ValorBrutoNotasServicos ?? 0 );
		public decimal? ValorLiquidoNotas			=> ( ValorLiquidoNotasPecas ?? 0 ) + ( ValorLiquidoNotasServicos ?? 0 );
		/// <summary>
		/// Any non-zero smallint counts as true and NULL counts as false, so 1 and 2 both yield
		/// true; the three properties below follow the same rule for their own columns.
		/// </summary>
		public bool     IsExigePdf					=> ExigePdf.HasValue					&& ExigePdf.Value					!= 0;
		public bool     IsExigeXml					=> ExigeXml.HasValue					&& ExigeXml.Value					!= 0;
		public bool     IsExigeRse					=> ExigeRse.HasValue					&& ExigeRse.Value					!= 0;
		public bool     IsExigeAutorizacaoDeServico => ExigeAutorizacaoDeServico.HasValue	&& ExigeAutorizacaoDeServico.Value	!= 0;
	}

	

	/// <summary>
	/// Per-contract totals from the balance view; both amounts are non-nullable decimals, so the
	/// view must return a number rather than NULL for each.
	/// </summary>
	[Table( Name = "view_balancoContratoDeServicos" )]
	public class BalancoDeContratoDeServicosDBView {
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int		IdContrato { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal	ValorFaturado { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal	ValorRecebido { get; set; }
	}

	

	/// <summary>
	/// Payable row joined with names of supplier, company, business unit, currency and agricultural
	/// year. Only DataEmissao among the dates is nullable, so rows without an issue date load with
	/// null while DataVencimento and DataFluxoDeCaixa must always be present.
	/// </summary>
	[Table( Name = "view_contaAPagar" )]
	public class ContaAPagarDBView {
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int			Id { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public DateTime?	DataEmissao	{ get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public DateTime		DataVencimento { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public DateTime		DataFluxoDeCaixa { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string		FormaDeCobranca { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string		Origem { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int			IdAnoAgricola { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int			IdEmpresa { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int			IdFornecedor { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int			IdMoeda { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int?			IdOrigem { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int?			IdSituacaoDoCambio { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int?			IdUnidadeDeNegocio { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string		NumeroDocumento { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string		NumeroParcela { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string		Observacoes { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string		HistoricoLCDPR { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string		CodigoDeBarras { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string		Tag1 { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string		Tag2 { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string		Tipo { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal		Valor { get; set; }
		/// <summary>
		/// Nullable, unlike Valor and ValorPrincipal, so code reading it has to handle rows where
		/// the view supplies no authorized amount.
		/// </summary>
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal?		ValorAutorizado { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal		ValorPrincipal{ get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal?		ValorTotalEmMoedaEstrangeira { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string		NomeDoFornecedor { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string		NomeFantasiaDoFornecedor { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string		CnpjDoFornecedor { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string		NomeDaEmpresa { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string		NomeDoAnoAgricola { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string		NomeDaUnidadeDeNegocio { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string		NomeDaMoeda { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string		NumeroDoPedido { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int?			IdContratoDeFinanciamento { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string		NumeroDoContratoDeFinanciamento { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string		Contabilizacao { get; set; }
		/// <summary>
		/// Nullable count; callers wanting zero for a missing value must apply that default
		/// themselves.
		/// </summary>
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int?			ContagemDeAnotacoes { get; set; }
	}



	/// <summary>
	/// Per-order counts of input items split by whether they still have a balance to withdraw; all
	/// three columns are non-nullable ints.
	/// </summary>
	[Table( Name = "view_contagemDeInsumosDeOrdemDeServico" )]
	public class ContagemDeInsumosDeOrdemDeServicoDBView {
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int	IdOrdem { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int	NumeroDeItensComSaldoARetirar { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int	NumeroDeItensSemSaldoARetirar { get; set; }
	}



	/// <summary>
	/// Implements IEqualityComparer of its own type, so any instance, even an empty one, can be
	/// passed as the comparer to Distinct, GroupBy or a HashSet; the instance's own fields play no
	/// part in the comparison.
	/// </summary>
	[Table( Name = "view_CreditoDeContaAReceber" )]
	public class CreditoDeContaAReceberDBView : IEqualityComparer<CreditoDeContaAReceberDBView> {
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int		IdContaAReceber { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int		IdLancamento { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int		IdPartida { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int		IdContaContabil { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int?		IdClienteFornecedor { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int?		IdUnidadeDeNegocio { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int?		IdCentroDeCusto { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int?		IdImovelRural { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string	NumeroDocumento { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string	Historico { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal	Valor { get; set; }

		/// <summary>
		/// Two rows are equal when IdContaAReceber, IdLancamento and IdPartida all match; Valor,
		/// Historico and the other columns are ignored, so rows differing only there collapse into
		/// one under Distinct. A null argument is dereferenced directly and throws
		/// NullReferenceException.
		/// </summary>
		public bool Equals( CreditoDeContaAReceberDBView item1, CreditoDeContaAReceberDBView item2 ) {
			return item1.IdContaAReceber == item2.IdContaAReceber && item1.IdLancamento == item2.IdLancamento && item1.IdPartida == item2.IdPartida;
		}

		/// <summary>
		/// XOR of the same three ids keeps equal rows on equal hashes. XOR ignores order, so ids 1,
		/// 2, 3 and 3, 2, 1 both hash to 0; Equals still separates them, and such collisions only
		/// cost extra comparisons.
		/// </summary>
		public int GetHashCode( CreditoDeContaAReceberDBView item ) {
			return item.IdContaAReceber ^ item.IdLancamento ^ item.IdPartida;
		}
	}



	/// <summary>
	/// Debit-side counterpart of the receivable credit view, with the same three-id equality; it
	/// also carries the rural property name and the entry history text.
	/// </summary>
	[Table( Name = "view_DebitoDeContaAPagar" )]
	public class DebitoDeContaAPagarDBView : IEqualityComparer<DebitoDeContaAPagarDBView> {
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int		IdContaAPagar { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int		IdLancamento { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int		IdPartida { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int		IdContaContabil { get; set; }

		[Column( UpdateCheck = UpdateCheck.Never )]
		public int?		IdClienteFornecedor { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int?		IdUnidadeDeNegocio { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int?		IdCentroDeCusto { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int?		IdImovelRural { get; set; }

		[Column( UpdateCheck = UpdateCheck.Never )]
		public string	NomeDoImovelRural { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string	NumeroDocumento { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string	HistoricoDoLancamento { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string	Historico { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal	Valor { get; set; }

		/// <summary>
		/// Same key as the credit comparer: the payable id, entry id and line id must all match,
		/// every other column is ignored, and a null argument throws on dereference.
		/// </summary>
		public bool Equals( DebitoDeContaAPagarDBView item1, DebitoDeContaAPagarDBView item2 ) {
			return item1.IdContaAPagar == item2.IdContaAPagar && item1.IdLancamento == item2.IdLancamento && item1.IdPartida == item2.IdPartida;
		}

		/// <summary>
		/// Hash is the XOR of the three key ids, consistent with Equals; for example 5, 5, 9 gives
		/// 9, the same as 0, 0, 9.
		/// </summary>
		public int GetHashCode( DebitoDeContaAPagarDBView item ) {
			return item.IdContaAPagar ^ item.IdLancamento ^ item.IdPartida;
		}
	}



	/// <summary>
	/// Input demand per agricultural year, budget version, company, farm and crop, with area,
	/// quantity and total cost; Safra is the only text column and the only nullable one.
	/// </summary>
	[Table( Name = "view_demandaDeInsumo" )]
	public class DemandaDeInsumoDBView {
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int		IdAnoAgricola { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int		IdVersaoDeOrcamento { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int		IdEmpresa { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int		IdFazenda { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string	Safra { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int		IdCultura { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal	Area { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int		IdItemDeEstoque { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal	Quantidade { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal	CustoTotal{ get; set; }
	}



	/// <summary>
	/// Pairs a company id with a state abbreviation; nothing here makes IdEmpresa unique, so a
	/// lookup that expects one row depends on the view returning one per company.
	/// </summary>
	[Table( Name = "view_estadoSedeDeEmpresa" )]
	public class EstadoSedeDeEmpresaDBView {
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int		IdEmpresa { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public string	SiglaDoEstado { get; set; }
	}



	/// <summary>
	/// Billed amount per contract and billing date; combining rows into per-contract totals is left
	/// to the query that reads the view.
	/// </summary>
	[Table( Name = "view_faturamentoServicosPorContratoEData" )]
	public class FaturamentoServicosPorContratoEDataDBView {
		[Column( UpdateCheck = UpdateCheck.Never )]
		public int		IdContrato { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public DateTime	DataDeFaturamento { get; set; }
		[Column( UpdateCheck = UpdateCheck.Never )]
		public decimal	ValorFaturado { get; set; }
	}
	
}
