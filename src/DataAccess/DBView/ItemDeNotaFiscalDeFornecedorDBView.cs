/*
 * Maps the database view view_itemDeNotaFiscalDeFornecedor to a class that LINQ to SQL fills with
 * one object per row the view returns. The class has no methods. Each property is bound by its
 * Column attribute to a view column of the same name, because no Name is given. No column is
 * marked IsPrimaryKey, so a DataContext can query this mapping but refuses inserts, updates and
 * deletes through it. Every column sets UpdateCheck.Never, which keeps it out of
 * optimistic-concurrency checks, and a NULL in any column mapped to a non-nullable value type
 * makes loading the row throw.
 */
using Constants;
using DataTransfer.DTO;
using MobileDataTransfer.DTO;
using System;
using DataTransfer;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    /// <summary>
    /// Properties are grouped by prefix: Nota-prefixed columns, Item-prefixed columns, and a few
    /// with no prefix. LINQ to SQL matches them to view columns by name, so their order here has no
    /// effect, but each name must match a column of the view exactly.
    /// </summary>
    [Table(Name = "view_itemDeNotaFiscalDeFornecedor")]
    public class ItemDeNotaFiscalDeFornecedorDBView
    {
        /// <summary>
        /// A non-nullable int, so a view row with NULL in NotaId cannot be loaded into this class.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NotaId { get; set; }
        /// <summary>
        /// Loaded as plain binary data. Without IsVersion, LINQ to SQL does not treat it as a row
        /// version, and a NULL arrives as a null array.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public Byte[] NotaTimeStamp { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime NotaDataDeEntrada { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime NotaDataDeEmissao { get; set; }
        /// <summary>
        /// Unlike the entry and issue dates above, the due date is nullable, so a missing value
        /// arrives as null instead of making the load throw.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? NotaDataDeVencimento { get; set; }
        /// <summary>
        /// The note number is numeric while its series, on the next property, is text, so leading
        /// zeros in the series are kept as the view returns them.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NotaNumeroNotaFiscal { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaSerieNotaFiscal { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NotaIdFornecedor { get; set; }
        /// <summary>
        /// Nullable ids such as this one come back as null when the view has no value, so callers
        /// must test HasValue before using them.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NotaIdUnidadeDeNegocio { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal NotaValorLiquido { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaObservacao { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaInformacoesComplementares { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NotaIdEmpresa { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NotaIdInscricaoEstadual { get; set; }
        /// <summary>
        /// DbType declares this column as smallint rather than the bit type a bool maps to by
        /// default. ItemGeraCreditoIcms, ItemGeraCreditoIcmsSt and ItemGeraCreditoIpi use the same
        /// declaration.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never, DbType = "smallint")]
        public bool NotaVerificarOrdemDeCompra { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal NotaValorTotalDosProdutos { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaChaveDeAcesso { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaNaturezaDaOperacao { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaSiglaDoEstadoDeOrigem { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaSiglaDoEstadoDeDestino { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaTipoDeOperacao { get; set; }
        /// <summary>
        /// Base, percentage and total of the retentions are three separate columns, and this class
        /// neither checks nor recomputes one from the others.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal NotaValorDaBaseDeCalculoDasRetencoes { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal NotaPercentagemTotalDasRetencoes { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal NotaValorTotalDasRetencoes { get; set; }
        /// <summary>
        /// The weighing columns here and further down (ticket number, ticket time, first plate, net
        /// weight) are all nullable types, so rows without those values load with them as null.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NotaIdPesagem { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaNomeDaEmpresa { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaNomeDoFornecedor { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaNomeFantasiaDoFornecedor { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaNomeDaUnidadeDeNegocio { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal NotaValorIntegrado { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NotaIdLancamentoContabil { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NotaIdNotaDeDebito { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaNomeDoClienteDaNotaDeDebito { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NotaIdAnoAgricola { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaCnpjDoFornecedor { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaCpfDoFornecedor { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaNumeroDaInscricaoEstadual { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal NotaValorDoDesconto { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaTag1 { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NotaNumeroDoTicketDePesagem { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? NotaDataEHoraDaEmissaoDoTicket { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaPrimeiraPlacaDaPesagem { get; set; }
        /// <summary>
        /// Net weight is an int, so this property can hold whole numbers only.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NotaPesoLiquidoDaPesagem { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaCodigoDocumentoFiscalIcms { get; set; }
        /// <summary>
        /// This is the first Item-prefixed column. ItemId is non-nullable, so every row returned by
        /// the view has to carry an item id.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int ItemId { get; set; }
        /// <summary>
        /// byte[] here and Byte[] on NotaTimeStamp are the same type, and this one is also not
        /// marked IsVersion.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public byte[] ItemTimeStamp { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? ItemIdItem { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? ItemIdUnidade { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string ItemNumeroDoLote { get; set; }
        /// <summary>
        /// Gross, discount and net quantities are read as stored, and nothing here derives
        /// ItemQuantidadeLiquida from the other two.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemQuantidade { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemQuantidadeDescontos { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemQuantidadeLiquida { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValor { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorUnitario { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? ItemIdClienteDaOS { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? ItemIdItemDeOrdemDeCompra { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? ItemIdLocalDeArmazenagem { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? ItemIdLocalDeArmazenagemDeOrigem { get; set; }
        /// <summary>
        /// This column has no Item prefix, so the view column must be named exactly
        /// IdClassificacaoDeProduto.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdClassificacaoDeProduto { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string ItemEspecificacoes { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorDesconto { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorLiquido { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string ItemDestino { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorFinalLiquido { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorRateioFrete { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? ItemIdItemDeImobilizado { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemLeituraHorimetro { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string ItemEspecialidade { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorIcms { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorIcmsSt { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorIpi { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorFrete { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorSeguro { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorOutrasDespesas { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorAcrescimosEDescontos { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? ItemCfopSaida { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? ItemCfopEntrada { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never, DbType = "smallint")]
        public bool ItemGeraCreditoIcms { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never, DbType = "smallint")]
        public bool ItemGeraCreditoIcmsSt { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never, DbType = "smallint")]
        public bool ItemGeraCreditoIpi { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string ItemNomeDoLocalDeArmazenagemDeOrigem { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string ItemNomeDoLocalDeArmazenagem { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? ItemIdOrdem { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? ItemIdUnidadeDeMedidaDaOrdem { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? ItemIdMoedaDaOrdem { get; set; }
        /// <summary>
        /// DbType declares this column as float, an approximate binary type, while the property is
        /// decimal. Values therefore pass through a binary floating-point number and may differ
        /// slightly from the exact decimal; for example, 0.1 is not held exactly as a float.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never, DbType = "float")]
        public decimal ItemValorUnitarioMedioDaOrdem { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string ItemCodigoDeFrota { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string ItemUnidadeDeTrabalho { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string ItemDescricaoDoItemDeImobilizado { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string ItemNumeroDoPedido { get; set; }
        /// <summary>
        /// IdTipoDeEntrada, ValorNaoReembolsavel, OrigemDaOrdemDeCompra and IdOrigemDaOrdemDeCompra
        /// carry no prefix. The first two are non-nullable, so the view must always provide them.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdTipoDeEntrada { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorNaoReembolsavel { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string OrigemDaOrdemDeCompra { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdOrigemDaOrdemDeCompra { get; set; }
        /// <summary>
        /// Nota-prefixed columns resume here. Mapping goes by name, so placing them after the item
        /// columns changes nothing.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NotaIdRemetente { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaNomeRemetente { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaCnpjRemetente { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaCpfRemetente { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NotaInscricaoEstadualRemetente { get; set; }
        /// <summary>
        /// Declared smallint in the view and read into a nullable int, which covers the full
        /// smallint range and NULL.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never, DbType = "smallint")]
        public int? NotaModalidadeFrete { get; set; }
        /// <summary>
        /// From here on, the tax columns come per tax as value, base (Bc) and rate (Aliquota), with
        /// an St variant for ICMS, PIS and COFINS; the ICMS values themselves are further up. They
        /// are loaded as stored, with no calculation linking value, base and rate.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorPis { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorPisSt { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorCofins { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorCofinsSt { get; set; }
        /// <summary>
        /// CST codes are strings, so their digits are kept exactly as the view returns them,
        /// including any leading zeros.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string ItemCstIcmsOrigem { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string ItemCstIcmsDestino { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string ItemCstPis { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string ItemCstCofins { get; set; }
        /// <summary>
        /// Every base and rate here is a non-nullable decimal, so the view must return a number,
        /// not NULL, for each of them or the row fails to load.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorBcIcms { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorBcIcmsSt { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorBcPis { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorBcPisSt { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorBcCofins { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemValorBcCofinsSt { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemAliquotaIcms { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemAliquotaIcmsSt { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemAliquotaPis { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemAliquotaPisSt { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemAliquotaCofins { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ItemAliquotaCofinsSt { get; set; }
    }
}
