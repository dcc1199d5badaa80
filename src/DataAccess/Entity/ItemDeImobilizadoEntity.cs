/*
 * Maps each row of the ItemDeImobilizado table to an object that LINQ to SQL can query, insert and
 * update, with one private field and one public property per column. Every property setter follows
 * the same path: it compares the incoming value with the stored one and, only when they differ,
 * stores it and calls OnPropertyChanged from BasicEntity with the matching column-name constant
 * from DataAccess.EntityColumns.ItemDeImobilizado. Id and TimeStamp override members of
 * BasicEntity, so code working against the base type reaches this table's key and row version.
 * BOChanged is an event handler that, once subscribed to another object's property notifications,
 * pulls that object's IdItemPrincipal value into this entity through the same setter.
 */
namespace DataAccess.Entity
{
  using System;
  using System.Data.Linq.Mapping;
  using System.Diagnostics;
  using System.ComponentModel;

  using Domain.entity;
  /// <summary>
  /// The Table attribute binds the class to that table. The Column attributes below carry no Name,
  /// so LINQ to SQL uses each property's own name as the column name, and renaming a property
  /// without adding a Name breaks the mapping.
  /// </summary>
  [Table(Name="ItemDeImobilizado")]
  public class ItemDeImobilizadoEntity :
    BasicEntity
  {
    /// <summary>
    /// Hiding each backing field from the debugger leaves only the properties visible when
    /// inspecting an instance, so values are not shown twice; the same attribute precedes every
    /// field in the class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _Id;
    /// <summary>
    /// IsDbGenerated means LINQ to SQL leaves Id out of the INSERT and reads the database-generated
    /// key back into this property after SubmitChanges, so a new instance holds 0 until it has been
    /// submitted.
    /// </summary>
    [Column(IsPrimaryKey=true, IsDbGenerated=true)]
    public override int Id { get { return this._Id; } set { if ((this._Id != value)) { _Id = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.Id); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte[] _TimeStamp;
    /// <summary>
    /// As the version column, TimeStamp is added by LINQ to SQL to the WHERE clause of updates and
    /// deletes and is refreshed after each submit; if the stored row changed meanwhile, the submit
    /// raises a change conflict instead of overwriting it.
    /// </summary>
    [Column(IsVersion=true)]
    public override byte[] TimeStamp { get { return this._TimeStamp; } set { if ((this._TimeStamp != value)) { _TimeStamp = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.TimeStamp); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Nullable<int> _IdItemPrincipal;
    /// <summary>
    /// The lifted comparison on Nullable&lt;int&gt; treats two nulls as equal and null against any
    /// number as different, so clearing a set value notifies but clearing an already null one does
    /// not.
    /// </summary>
    [Column]
    public Nullable<int> IdItemPrincipal { get { return this._IdItemPrincipal; } set { if ((this._IdItemPrincipal != value)) { _IdItemPrincipal = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.IdItemPrincipal); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _IdEmpresa;
    /// <summary>
    /// As a non-nullable int, IdEmpresa reads 0 on a new instance until assigned; the setter
    /// accepts any value without range checks, and the same holds for the other int columns.
    /// </summary>
    [Column]
    public int IdEmpresa { get { return this._IdEmpresa; } set { if ((this._IdEmpresa != value)) { _IdEmpresa = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.IdEmpresa); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _IdCategoria;
    [Column]
    public int IdCategoria { get { return this._IdCategoria; } set { if ((this._IdCategoria != value)) { _IdCategoria = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.IdCategoria); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _Codigo;
    /// <summary>
    /// String inequality compares contents ordinally and case-sensitively, so changing "abc" to
    /// "ABC" notifies, and null to an empty string also notifies because the two are not equal.
    /// </summary>
    [Column]
    public string Codigo { get { return this._Codigo; } set { if ((this._Codigo != value)) { _Codigo = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.Codigo); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _CodigoDeFrota;
    [Column]
    public string CodigoDeFrota { get { return this._CodigoDeFrota; } set { if ((this._CodigoDeFrota != value)) { _CodigoDeFrota = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.CodigoDeFrota); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _Descricao;
    [Column]
    public string Descricao { get { return this._Descricao; } set { if ((this._Descricao != value)) { _Descricao = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.Descricao); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _Marca;
    [Column]
    public string Marca { get { return this._Marca; } set { if ((this._Marca != value)) { _Marca = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.Marca); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _Modelo;
    [Column]
    public string Modelo { get { return this._Modelo; } set { if ((this._Modelo != value)) { _Modelo = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.Modelo); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _NumeroDeSerie;
    [Column]
    public string NumeroDeSerie { get { return this._NumeroDeSerie; } set { if ((this._NumeroDeSerie != value)) { _NumeroDeSerie = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.NumeroDeSerie); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _Chassi;
    [Column]
    public string Chassi { get { return this._Chassi; } set { if ((this._Chassi != value)) { _Chassi = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.Chassi); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _AnoDeFabricacao;
    /// <summary>
    /// No range is enforced, so any int, including 0 or a negative year, is stored and notified.
    /// </summary>
    [Column]
    public int AnoDeFabricacao { get { return this._AnoDeFabricacao; } set { if ((this._AnoDeFabricacao != value)) { _AnoDeFabricacao = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.AnoDeFabricacao); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private System.DateTime _DataDeAquisicao;
    /// <summary>
    /// DateTime equality compares ticks only and ignores Kind, so replacing a local time with a UTC
    /// value of the same ticks is not seen as a change and the stored Kind stays as it was.
    /// </summary>
    [Column]
    public System.DateTime DataDeAquisicao { get { return this._DataDeAquisicao; } set { if ((this._DataDeAquisicao != value)) { _DataDeAquisicao = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.DataDeAquisicao); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Nullable<System.DateTime> _DataDaReforma;
    /// <summary>
    /// Null against a date counts as a change in either direction; two nulls are equal and leave
    /// the field untouched.
    /// </summary>
    [Column]
    public Nullable<System.DateTime> DataDaReforma { get { return this._DataDaReforma; } set { if ((this._DataDaReforma != value)) { _DataDaReforma = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.DataDaReforma); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _IdContaContabil;
    [Column]
    public int IdContaContabil { get { return this._IdContaContabil; } set { if ((this._IdContaContabil != value)) { _IdContaContabil = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.IdContaContabil); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _IdUnidadeDeMedida;
    [Column]
    public int IdUnidadeDeMedida { get { return this._IdUnidadeDeMedida; } set { if ((this._IdUnidadeDeMedida != value)) { _IdUnidadeDeMedida = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.IdUnidadeDeMedida); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal _Quantidade;
    /// <summary>
    /// Decimal equality ignores scale: with 1.0 stored, assigning 1.00 compares equal, so the field
    /// keeps 1.0 and no notification is raised.
    /// </summary>
    [Column]
    public decimal Quantidade { get { return this._Quantidade; } set { if ((this._Quantidade != value)) { _Quantidade = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.Quantidade); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _Localizacao;
    [Column]
    public string Localizacao { get { return this._Localizacao; } set { if ((this._Localizacao != value)) { _Localizacao = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.Localizacao); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Nullable<int> _IdUnidadeDeNegocio;
    [Column]
    public Nullable<int> IdUnidadeDeNegocio { get { return this._IdUnidadeDeNegocio; } set { if ((this._IdUnidadeDeNegocio != value)) { _IdUnidadeDeNegocio = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.IdUnidadeDeNegocio); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Nullable<int> _IdFazenda;
    [Column]
    public Nullable<int> IdFazenda { get { return this._IdFazenda; } set { if ((this._IdFazenda != value)) { _IdFazenda = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.IdFazenda); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal _ValorDeAquisicao;
    /// <summary>
    /// ValorDeAquisicao and ValorAtual are set independently; nothing in this class derives one
    /// from the other.
    /// </summary>
    [Column]
    public decimal ValorDeAquisicao { get { return this._ValorDeAquisicao; } set { if ((this._ValorDeAquisicao != value)) { _ValorDeAquisicao = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.ValorDeAquisicao); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private decimal _ValorAtual;
    [Column]
    public decimal ValorAtual { get { return this._ValorAtual; } set { if ((this._ValorAtual != value)) { _ValorAtual = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.ValorAtual); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _Ativo;
    /// <summary>
    /// DbType int makes LINQ to SQL read and write this bool against an integer column, sending
    /// true and false as 1 and 0.
    /// </summary>
    [Column(DbType="int")]
    public bool Ativo { get { return this._Ativo; } set { if ((this._Ativo != value)) { _Ativo = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.Ativo); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _Observacoes;
    [Column]
    public string Observacoes { get { return this._Observacoes; } set { if ((this._Observacoes != value)) { _Observacoes = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.Observacoes); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _ConsomeCombustivel;
    /// <summary>
    /// The same integer-column mapping as Ativo applies here.
    /// </summary>
    [Column(DbType="int")]
    public bool ConsomeCombustivel { get { return this._ConsomeCombustivel; } set { if ((this._ConsomeCombustivel != value)) { _ConsomeCombustivel = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.ConsomeCombustivel); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _UnidadeDeTrabalho;
    [Column]
    public string UnidadeDeTrabalho { get { return this._UnidadeDeTrabalho; } set { if ((this._UnidadeDeTrabalho != value)) { _UnidadeDeTrabalho = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.UnidadeDeTrabalho); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _TipoDeUso;
    [Column]
    public string TipoDeUso { get { return this._TipoDeUso; } set { if ((this._TipoDeUso != value)) { _TipoDeUso = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.TipoDeUso); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Nullable<int> _Potencia;
    /// <summary>
    /// Being nullable, Potencia keeps null apart from 0, so setting 0 over null stores it and
    /// notifies.
    /// </summary>
    [Column]
    public Nullable<int> Potencia { get { return this._Potencia; } set { if ((this._Potencia != value)) { _Potencia = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.Potencia); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _Capacidade;
    [Column]
    public string Capacidade { get { return this._Capacidade; } set { if ((this._Capacidade != value)) { _Capacidade = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.Capacidade); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _Cor;
    [Column]
    public string Cor { get { return this._Cor; } set { if ((this._Cor != value)) { _Cor = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.Cor); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _Placa;
    [Column]
    public string Placa { get { return this._Placa; } set { if ((this._Placa != value)) { _Placa = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.Placa); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _Renavam;
    [Column]
    public string Renavam { get { return this._Renavam; } set { if ((this._Renavam != value)) { _Renavam = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.Renavam); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _Adquirido;
    [Column]
    public string Adquirido { get { return this._Adquirido; } set { if ((this._Adquirido != value)) { _Adquirido = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.Adquirido); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _CpfCnpj;
    [Column]
    public string CpfCnpj { get { return this._CpfCnpj; } set { if ((this._CpfCnpj != value)) { _CpfCnpj = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.CpfCnpj); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Nullable<decimal> _ValorDeMercado;
    /// <summary>
    /// Null and 0 are different here: assigning 0 to an unset ValorDeMercado stores it and
    /// notifies, while two nulls compare equal.
    /// </summary>
    [Column]
    public Nullable<decimal> ValorDeMercado { get { return this._ValorDeMercado; } set { if ((this._ValorDeMercado != value)) { _ValorDeMercado = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.ValorDeMercado); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _FrequenciaDeDepreciacao;
    [Column]
    public string FrequenciaDeDepreciacao { get { return this._FrequenciaDeDepreciacao; } set { if ((this._FrequenciaDeDepreciacao != value)) { _FrequenciaDeDepreciacao = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.FrequenciaDeDepreciacao); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Nullable<int> _VidaUtil;
    /// <summary>
    /// VidaUtil, TaxaDeValorResidual and FrequenciaDeDepreciacao are not tied together in this
    /// class; each accepts any value, null included, with no range checks.
    /// </summary>
    [Column]
    public Nullable<int> VidaUtil { get { return this._VidaUtil; } set { if ((this._VidaUtil != value)) { _VidaUtil = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.VidaUtil); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Nullable<decimal> _TaxaDeValorResidual;
    [Column]
    public Nullable<decimal> TaxaDeValorResidual { get { return this._TaxaDeValorResidual; } set { if ((this._TaxaDeValorResidual != value)) { _TaxaDeValorResidual = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.TaxaDeValorResidual); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Nullable<int> _IdContaContabilDepreciacao;
    [Column]
    public Nullable<int> IdContaContabilDepreciacao { get { return this._IdContaContabilDepreciacao; } set { if ((this._IdContaContabilDepreciacao != value)) { _IdContaContabilDepreciacao = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.IdContaContabilDepreciacao); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Nullable<int> _IdCentroDeCustoDepreciacao;
    [Column]
    public Nullable<int> IdCentroDeCustoDepreciacao { get { return this._IdCentroDeCustoDepreciacao; } set { if ((this._IdCentroDeCustoDepreciacao != value)) { _IdCentroDeCustoDepreciacao = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.IdCentroDeCustoDepreciacao); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _RelacaoDePosse;
    [Column]
    public string RelacaoDePosse { get { return this._RelacaoDePosse; } set { if ((this._RelacaoDePosse != value)) { _RelacaoDePosse = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.RelacaoDePosse); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Nullable<int> _NumeroParcelasCiap;
    [Column]
    public Nullable<int> NumeroParcelasCiap { get { return this._NumeroParcelasCiap; } set { if ((this._NumeroParcelasCiap != value)) { _NumeroParcelasCiap = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.NumeroParcelasCiap); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Nullable<int> _IdInscricaoEstadual;
    [Column]
    public Nullable<int> IdInscricaoEstadual { get { return this._IdInscricaoEstadual; } set { if ((this._IdInscricaoEstadual != value)) { _IdInscricaoEstadual = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.IdInscricaoEstadual); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _Funcao;
    [Column]
    public string Funcao { get { return this._Funcao; } set { if ((this._Funcao != value)) { _Funcao = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.Funcao); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Nullable<int> _IdItemDeNotaFiscalDeFornecedor;
    [Column]
    public Nullable<int> IdItemDeNotaFiscalDeFornecedor { get { return this._IdItemDeNotaFiscalDeFornecedor; } set { if ((this._IdItemDeNotaFiscalDeFornecedor != value)) { _IdItemDeNotaFiscalDeFornecedor = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.IdItemDeNotaFiscalDeFornecedor); }}}
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _DescricaoDetalhada;
    [Column]
    public string DescricaoDetalhada { get { return this._DescricaoDetalhada; } set { if ((this._DescricaoDetalhada != value)) { _DescricaoDetalhada = value; OnPropertyChanged(global::DataAccess.EntityColumns.ItemDeImobilizado.DescricaoDetalhada); }}}

    // se foi atualizado o Item Principal, a classe proprietaria tem que ser atualizada
    // ex se frota rodou em uma equipamento
    public void BOChanged(Object sender, PropertyChangedEventArgs e)
    {
      // Only notifications whose name equals "IdItemPrincipal" exactly, by case-sensitive ordinal
      // comparison, go on; any other name, including a null one, returns at once. The argument e
      // must not be null, since it is read here before the try block.
      if (e.PropertyName != "IdItemPrincipal")
        return;
      // The catch swallows every exception raised below and leaves IdItemPrincipal as it was: a
      // null sender, a sender with no public instance property of that name (GetProperty then
      // returns null), a property whose value is not an int or int? (the unboxing cast fails, for
      // example on a boxed long), or a getter that throws. Any exception escaping the
      // OnPropertyChanged call made by the setter is swallowed too.
      try
      {
        // The sender's property is read by reflection and unboxed, a boxed null giving null.
        // Assigning through the setter means this entity notifies only on a real change: with 3
        // stored and the sender holding 7, the value becomes 7 and a notification follows, while a
        // second event carrying 7 does nothing.
        this.IdItemPrincipal = (Nullable<int>)sender.GetType().GetProperty(e.PropertyName).GetValue(sender, null);
      }
      catch
      {

      }
    }
  }
}
