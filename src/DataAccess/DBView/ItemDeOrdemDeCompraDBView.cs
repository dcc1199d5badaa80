/*
 * Maps rows of the view_itemDeOrdemDeCompra database view onto objects through LINQ to SQL
 * attribute mapping. Each row holds order-level fields (dates, company, supplier, currency) next
 * to item-level fields (stock item, unit, quantities, prices). A DataContext fills each
 * Column-tagged property by matching its name. Every one is marked UpdateCheck.Never, so none
 * enters the concurrency comparison LINQ to SQL builds for updates and deletes. SaldoAReceber and
 * IsTotal sit outside the mapping.
 */
using System;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
  [Table(Name = "view_itemDeOrdemDeCompra")]
  public class ItemDeOrdemDeCompraDBView
  {
    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdOrdem { get; set; }

    /// <summary>
    /// Nullable, so a null from the view reads as null, as with IdItemDeEstoque and
    /// IdItemDeImobilizado; a null in a non-nullable column such as IdOrdem would make
    /// materialization throw.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never)]
    public int? IdItemDeOrdem { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public DateTime DataDeElaboracao { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string Titulo { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdEmpresa { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int Situacao { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string NomeDaEmpresa { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdFornecedor { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string NomeDoFornecedor { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string NomeFantasiaDoFornecedor { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string NomeDaMoeda { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string EnderecoDeEntrega { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string PrazoDeEntrega { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string NumeroDoPedido { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string NomeDoAnoAgricola { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string NomeDaCultura { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string NomeDaUnidadeDeNegocio { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string NomeDoGrupo { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int? IdItemDeEstoque { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string NomeDoItem { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdUnidadeDeMedida { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string Prioridade { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string Aplicacao { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string Destino { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string CodigoDeFrota { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string UnidadeDeTrabalho { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string DescricaoDoBem { get; set; }


    [Column(UpdateCheck = UpdateCheck.Never)]
    public string AbreviaturaDaUnidadeDeMedida { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal Multiplo { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal QuantidadePedida { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal PrecoUnitario { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal ValorBruto { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal ValorDoDesconto { get; set; }


    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal ValorLiquido { get; set; }

    /// <summary>
    /// Declared as SQL float, so the value is converted to decimal on read; nullable so a missing
    /// average stays null.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never, DbType = "float")]
    public decimal? ValorUnitarioMedio { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdMoeda { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int? IdItemDeImobilizado { get; set; }


    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal ValorDaMercadoriaRecebida { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal QuantidadeRecebida { get; set; }
    /// <summary>
    /// Outstanding quantity, computed on each read and never stored: ordered 10 and received 4
    /// gives 6, while ordered 10 and received 12 gives 0 rather than -2. Being unmapped, it cannot
    /// be used inside a query sent to the database, only on rows already loaded.
    /// </summary>
    public decimal SaldoAReceber
    {
      get { return ((QuantidadePedida - QuantidadeRecebida) <= 0) ? 0 : QuantidadePedida - QuantidadeRecebida; }
    }

    /// <summary>
    /// Unmapped, so loaded rows start as false until callers set it.
    /// </summary>
    public bool IsTotal { get; set; }
  }
}
