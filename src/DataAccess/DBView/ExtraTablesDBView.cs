/*
 * Maps a set of database views to classes that LINQ to SQL can read. Each class's Table attribute
 * names a view. Each property with a Column attribute reads the view column whose name equals the
 * property name. A DataContext can query any of these types through GetTable<T>() and fills one
 * object per returned row by setting the properties. No column is marked IsPrimaryKey, so LINQ to
 * SQL gives these types no identity: they are for reading only, and inserting, updating or
 * deleting them fails. Every column sets UpdateCheck.Never, and the classes share no state and
 * have no methods.
 */
using System;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    /// <summary>
    /// Binds to view_Faturavel, and the name is sent to SQL as written. Only the properties below
    /// are selected, so extra view columns are ignored. A property whose column the view lacks
    /// makes every query against this type fail.
    /// </summary>
    [Table(Name = "view_Faturavel")]
    public class FaturavelDBView
    {
        /// <summary>
        /// Id has no IsPrimaryKey flag, so LINQ to SQL neither tracks rows by it nor merges rows
        /// that share a value; two rows with Id 7 come back as two separate objects.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int Id { get; set; }

        /// <summary>
        /// TimeStamp is not marked IsVersion, so it is read like any other byte array and plays no
        /// part in change or concurrency checks.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public byte[] TimeStamp { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpresa { get; set; }

        /// <summary>
        /// IdCliente is a non-nullable int. If the view returns NULL here, materializing the row
        /// throws instead of yielding 0. A property must therefore be nullable wherever the view
        /// can emit NULL.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCliente { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Origem { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdOrigem { get; set; }
        
        /// <summary>
        /// int? lets a NULL come back as null. NumeroDaOS, Medicao, NumeroDoOrcamento and
        /// NumeroDaNotaFiscalDeEntrada are all nullable, unlike IdOrigem above, which must always
        /// have a value.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NumeroDaOS { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? Medicao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NumeroDoOrcamento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NumeroDaNotaFiscalDeEntrada { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Descricao { get; set; }

        /// <summary>
        /// Quantidade, ValorUnitario and ValorTotal are read as three independent columns. Nothing
        /// here recomputes or checks ValorTotal against the other two.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal Quantidade { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string UnidadeDeMedida { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorUnitario { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorTotal { get; set; }

        /// <summary>
        /// DataDeVencimento is a non-nullable DateTime and must never be NULL in the view, while
        /// DataDeCriacao further down is DateTime? and may be.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataDeVencimento { get; set; }

        /// <summary>
        /// IdItemDeNotaFiscal and IdItemDeRecibo are both nullable, so a row may carry either link,
        /// both or neither; the mapping enforces no rule between them.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdItemDeNotaFiscal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdItemDeRecibo { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaEmpresa { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoCliente { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string CnpjDoFornecedor { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoFornecedor { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdSacado { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoSacado { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdContrato { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdServico { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdUnidadeDeNegocio { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaUnidadeDeNegocio { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaDeReceita { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int CodigoReduzidoDaContaDeReceita { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaContaDeReceita { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDoContrato { get; set; }

        /// <summary>
        /// NumeroDaNotaFiscal is text while NumeroDoRecibo is int?, so filters compare strings for
        /// one and numbers for the other. For example, "10" sorts before "9" as text, but 9 sorts
        /// before 10 as numbers.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDaNotaFiscal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NumeroDoRecibo { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Situacao { get; set; }
        
        /// <summary>
        /// SaldoFaturamentoAntecipado must be non-NULL, whereas ValorMateriais and ValorServicos
        /// below are decimal? and need null handling when added together.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal SaldoFaturamentoAntecipado { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorMateriais { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorServicos { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDaNotaDeEmpenho { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDaDotacao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoDepartamento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaUnidade { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoCentroDeCustos { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string PlacaOuIdentificacao { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime? DataDeCriacao { get; set; }
        
        /// <summary>
        /// NumerosNFsCanceladas is a single string column; the class does not split or parse it.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumerosNFsCanceladas { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Observacoes { get; set; }
        
        /// <summary>
        /// ValorAjuste is a non-nullable decimal, so a NULL in the view fails the row read.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorAjuste { get; set; }
    }

    /// <summary>
    /// Reads view_itemDeRequisicaoDeMaterial. Neither id is a key, so the mapping allows several
    /// rows with the same IdRequisicao and IdItemDeRequisicao pair.
    /// </summary>
    [Table(Name = "view_itemDeRequisicaoDeMaterial")]
    public class ItemDeRequisicaoDeMaterialDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdRequisicao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdItemDeRequisicao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal QuantidadeRequisitada { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal QuantidadeRetirada { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorRetiradas { get; set; }

        /// <summary>
        /// QuantidadeARetirar arrives from the view as is. It is not derived here from
        /// QuantidadeRequisitada and QuantidadeRetirada.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal QuantidadeARetirar { get; set; }
    }

    /// <summary>
    /// Reads view_motorista, which has no id column. Rows can only be told apart by the values of
    /// the four columns below.
    /// </summary>
    [Table(Name = "view_motorista")]
    public class MotoristaDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Nome { get; set; }

        /// <summary>
        /// Strings are reference types, so a NULL in Placa1 or Placa2 reads as null without error.
        /// DataDeReferencia, a non-nullable DateTime, has no such allowance.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Placa1 { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Placa2 { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataDeReferencia { get; set; }
    }

    /// <summary>
    /// Maps MovimentoDeAdiantamentoView, whose name does not use the view_ prefix of the other
    /// mappings here. It must stay exactly as the database names it.
    /// </summary>
    [Table(Name = "MovimentoDeAdiantamentoView")]
    public class MovimentoDeAdiantamentoDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaDeAdiantamento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime Data { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorCreditos { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDebitos { get; set; }
        
        /// <summary>
        /// ValorLiquido is read as delivered. No arithmetic over ValorCreditos and ValorDebitos
        /// happens in this class.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorLiquido { get; set; }
    }

    /// <summary>
    /// Reads view_movimentoDeAnimal. Each row carries one IdMovimentoDeRebanho and, optionally, the
    /// transfer or weighing it is tied to.
    /// </summary>
    [Table(Name = "view_movimentoDeAnimal")]
    public class MovimentoDeAnimalDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdMovimentoDeAnimal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdMovimentoDeRebanho { get; set; }

        /// <summary>
        /// IdTransferencia and IdPesagemVacinacao are nullable, so a row may link to neither.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdTransferencia { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdPesagemVacinacao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime Data { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdLocal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoLocal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpresa { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdTipoDeMovimento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Natureza { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDaGTA { get; set; }

        /// <summary>
        /// IdEmpresaGTA is nullable while NomeDaEmpresaGTA is a string, so both may be absent
        /// together.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdEmpresaGTA { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaEmpresaGTA { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NumeroDocumento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Historico { get; set; }

        /// <summary>
        /// Each Entrada/Saida pair is nullable on both sides, and C# lifted arithmetic propagates
        /// null. For example, NumeroDeAnimaisEntrada 5 minus NumeroDeAnimaisSaida null gives null,
        /// not 5, unless the caller applies ?? 0 first.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NumeroDeAnimaisEntrada { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? NumeroDeAnimaisSaida { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? PesoEntrada { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? PesoSaida { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorEntrada { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal? ValorSaida { get; set; }
    }

    /// <summary>
    /// Reads view_NotaDeDebito with one decimal total per IdNota. A NULL total in the view would
    /// fail, since ValorTotal is non-nullable.
    /// </summary>
    [Table(Name = "view_NotaDeDebito")]
    public class NotaDeDebitoDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdNota { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorTotal { get; set; }
    }

    /// <summary>
    /// Reads view_pagamentoDeTitulo. Every amount and DataDoUltimoPagamento is non-nullable, so the
    /// view must supply a value for each column on every row it returns.
    /// </summary>
    [Table(Name = "view_pagamentoDeTitulo")]
    public class PagamentoDeTituloDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaAPagar { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataDoUltimoPagamento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorPrincipal { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDosJuros { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDaMulta { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDeOutrosAcrescimos { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDaVariacaoCambial { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDosDescontos { get; set; }

        /// <summary>
        /// ValorPago is a column of its own. The class does not combine the principal, interest,
        /// fine, other additions, exchange variation and discounts into it.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorPago { get; set; }
    }

    /// <summary>
    /// Shares the IdRequisicao and QuantidadeARetirar names and types with
    /// ItemDeRequisicaoDeMaterialDBView, so a query can join the two on IdRequisicao.
    /// </summary>
    [Table(Name = "view_quantidadeARetirarPorRequisicao")]
    public class QuantidadeARetirarPorRequisicaoDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdRequisicao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal QuantidadeARetirar { get; set; }
    }

    /// <summary>
    /// Reads view_ultimaConciliacaoDeSaldoEmContaCorrente as pairs of non-nullable ints.
    /// </summary>
    [Table(Name = "view_ultimaConciliacaoDeSaldoEmContaCorrente")]
    public class UltimaConciliacaoDeSaldoEmContaCorrenteDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaCorrente { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdConciliacao { get; set; }
    }

    /// <summary>
    /// Reads view_rateio. The three value columns are separate decimals, and no balance is computed
    /// from them here.
    /// </summary>
    [Table(Name = "view_rateio")]
    public class RateioDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpresa { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdAnoAgricola { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdCentroDeCusto { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaContabil { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataReferencia { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDebitos { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorCreditosDeRateio { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorOutrosCreditos { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaEmpresa { get; set; }

        /// <summary>
        /// CodigoReduzidoDaConta is a non-nullable int here, while the similar CodigoReduzido in
        /// the two Baixa mappings below is int?.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int CodigoReduzidoDaConta { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string ClassificacaoDaConta { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaConta { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDoCentroDeCusto { get; set; }
    }

    /// <summary>
    /// Reads view_ReciboDeServicos with one non-nullable decimal total per IdRecibo.
    /// </summary>
    [Table(Name = "view_ReciboDeServicos")]
    public class ReciboDeServicosDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdRecibo { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorTotal { get; set; }
    }

    /// <summary>
    /// Reads view_aplicacaoDeInsumos. Here IdOrigem and IdUnidadeDeNegocio are nullable, unlike the
    /// non-nullable IdOrigem and IdUnidadeDeNegocio in FaturavelDBView.
    /// </summary>
    [Table(Name = "view_aplicacaoDeInsumos")]
    public class AplicacaoDeInsumoDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Origem { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdOrigem { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdLavoura { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdUnidadeDeNegocio { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime Data { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdItemDeEstoque { get; set; }

        /// <summary>
        /// Area, Dose, Quantidade and Valor are read independently. Quantidade is not recomputed
        /// from Area and Dose in this class.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal Area { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal Dose { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal Quantidade { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal Valor { get; set; }
    }

    /// <summary>
    /// Reads view_baixaDeContaAPagarPorAdiantamento. It has the same column set and types as
    /// BaixaDeContaAReceberPorAdiantamentoDBView, but the two are distinct types tied to different
    /// views.
    /// </summary>
    [Table(Name = "view_baixaDeContaAPagarPorAdiantamento")]
    public class BaixaDeContaAPagarPorAdiantamentoDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdLancamento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdPartida { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpresa { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdAnoAgricola { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataReferencia { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaContabil { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdUnidadeDeNegocio { get; set; }

        /// <summary>
        /// The Column attribute gives no Name, so the spelling idCentroDeCusto is itself the column
        /// name in the generated SQL. Changing the property's case changes both the SQL column
        /// reference and the member every query uses.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? idCentroDeCusto { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Classificacao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaContaContabil { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? CodigoReduzido { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal Valor { get; set; }
    }

    /// <summary>
    /// Reads view_baixaDeContaAReceberPorAdiantamento. Although its shape matches the payable
    /// mapping above, LINQ to SQL treats the two as unrelated types, so code handling both has to
    /// query and project each one separately.
    /// </summary>
    [Table(Name = "view_baixaDeContaAReceberPorAdiantamento")]
    public class BaixaDeContaAReceberPorAdiantamentoDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdLancamento { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdPartida { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdEmpresa { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdAnoAgricola { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public DateTime DataReferencia { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdContaContabil { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? IdUnidadeDeNegocio { get; set; }

        /// <summary>
        /// idCentroDeCusto keeps a lowercase first letter, as in the payable mapping, and that
        /// spelling is the column name queried.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? idCentroDeCusto { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string Classificacao { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public string NomeDaContaContabil { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int? CodigoReduzido { get; set; }

        /// <summary>
        /// Valor is non-nullable, so every row the view returns must have an amount.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal Valor { get; set; }
    }
}
