/*
 * Maps one row of the NotaFiscalDeServicos table to an object that LINQ to SQL can load, track and
 * save, with one property per column backed by a private field. Every setter works the same way.
 * It compares the incoming value with the stored one, and only when they differ does it store the
 * value and call SendPropertyChanged, inherited from BasicEntity, with the property's own name. Id
 * and TimeStamp override members of BasicEntity and act as the key and the row version in the
 * mapping, so identity and concurrency checks depend on them. No column here is computed from
 * another, and no setter validates ranges or formats.
 */
using System;
using System.CodeDom.Compiler;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Domain.entity;

namespace DataAccess.Entity
{
	/// <summary>
	/// The Name here binds the class to that table. The columns below carry no Name, so each maps
	/// to a column named exactly like its property, and renaming a property changes which column it
	/// reads and writes.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="NotaFiscalDeServicos")]
	public class NotaFiscalDeServicosEntity : BasicEntity
	{
		/// <summary>
		/// The backing fields are hidden from the debugger so that only the mapped properties
		/// appear when an instance is inspected. Until a field is set it holds its language
		/// default: 0 for int and decimal, null for strings, byte arrays and nullable types, and
		/// DateTime.MinValue for DataDeEmissao.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _Id;

		/// <summary>
		/// Holds the row-version bytes. It stays null on a newly constructed instance until the row
		/// has been read from or written to the database.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Byte[] _TimeStamp;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? _IdCfop;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _IdEmpresa;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _IdCliente;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _Serie;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _NumeroDaNota;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _CodigoDeVerificacao;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private DateTime _DataDeEmissao;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _NomeDoCfop;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _NomeDoCliente;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _NomeFantasiaDoCliente;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _EnderecoDoCliente;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _CepDoCliente;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _MunicipioDoCliente;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _EstadoDoCliente;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _EmailDoCliente;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _CnpjCpfDoCliente;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _InscricaoEstadualDoCliente;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _CondicoesDePagamento;

		/// <summary>
		/// Of the four date fields, only _DataDeEmissao is non-nullable. This field,
		/// _DataDoCancelamento and _DataDeReferencia can hold null.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private DateTime? _DataDeVencimento;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _ValorTotalBruto;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _ValorImpostosRetidos;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _ValorTotalLiquido;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private DateTime? _DataDoCancelamento;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _ModoDeDescricaoDosServicos;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? _NumeroDoRPS;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? _IdLoteDeRPS;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? _NaturezaTributacaoMunicipal;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _OptanteSimplesNacional;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _IncentivadorCultural;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? _IdRegimeTributacaoMunicipal;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int? _IdServicoISS;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _NumeroDoEnderecoDoCliente;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _ComplementoDoEnderecoDoCliente;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _BairroDoCliente;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _CodigoDoIbgeDoMunicipioDoCliente;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _ValorDeducoes;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _ValorDescontoIncondicionado;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _ValorDescontoCondicionado;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _BaseDeCalculoPersonalizada;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _InscricaoMunicipalDoCliente;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _NomeDoMunicipioDePrestacao;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _CodigoDoIbgeDoMunicipioDePrestacao;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _IdAnoAgricola;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _DiscriminacaoDosServicos;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private DateTime? _DataDeReferencia;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _CodigoCnae;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _ChaveDeAcesso;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _LinkNFSe;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _DescricaoResumida;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _ValorDoReembolso;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _ValorTotalDaNota;

		/// <summary>
		/// IsDbGenerated means the database assigns the key on insert and LINQ to SQL copies it
		/// back into this property afterwards. A value set on a new entity before insert is
		/// therefore not the stored key. The override must keep the signature BasicEntity declares.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
		public override int Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				// Reassigning the current key, for example 42 over 42, leaves the field untouched
				// and sends no notification.
				if ((this._Id != value))
				{
					// The field is written before SendPropertyChanged runs, so any code that
					// reacts to the notification and reads Id sees the new key.
					this._Id = value;
					this.SendPropertyChanged("Id");
				}
			}
		}

		/// <summary>
		/// IsVersion makes LINQ to SQL use this column for optimistic concurrency. Updates and
		/// deletes are checked against the value read earlier, and a mismatch with the stored row
		/// raises a ChangeConflictException from SubmitChanges.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
		public override global::System.Byte[] TimeStamp
		{
			get
			{
				return this._TimeStamp;
			}
			set
			{
				// object.Equals on two byte arrays compares references, not contents. Assigning
				// the same array instance does nothing, two nulls count as equal, and a fresh
				// array with identical bytes counts as a change, so it is stored and notified.
				if ((object.Equals(this._TimeStamp, value) == false))
				{
					this._TimeStamp = value;
					this.SendPropertyChanged("TimeStamp");
				}
			}
		}

		/// <summary>
		/// With no Storage set on the ColumnAttribute, LINQ to SQL reads and writes each column
		/// through its property. Rows loaded from the database therefore pass through these setters
		/// too, not only assignments made by application code.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int? IdCfop
		{
			get
			{
				return this._IdCfop;
			}
			set
			{
				// Lifted comparison on int?: null against 5 is a change, and null against null is
				// not. Clearing a set value to null stores null and notifies.
				if ((this._IdCfop != value))
				{
					this._IdCfop = value;
					this.SendPropertyChanged("IdCfop");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int IdEmpresa
		{
			get
			{
				return this._IdEmpresa;
			}
			set
			{
				// IdEmpresa is mapped as a non-nullable int, so a value that is never assigned
				// keeps the default 0 and is written with that value.
				if ((this._IdEmpresa != value))
				{
					this._IdEmpresa = value;
					this.SendPropertyChanged("IdEmpresa");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int IdCliente
		{
			get
			{
				return this._IdCliente;
			}
			set
			{
				if ((this._IdCliente != value))
				{
					this._IdCliente = value;
					this.SendPropertyChanged("IdCliente");
				}
			}
		}

		/// <summary>
		/// Serie, like every string column here, has no length or format check. Whatever is
		/// assigned, including null or an empty string, is stored and persisted as given.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string Serie
		{
			get
			{
				return this._Serie;
			}
			set
			{
				// The static string.Equals is ordinal, case-sensitive and null-aware. Setting "a"
				// over "A" is a change, null over "" is a change, and null over null is not, so it
				// sends no notification.
				if ((string.Equals(this._Serie, value) == false))
				{
					this._Serie = value;
					this.SendPropertyChanged("Serie");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int NumeroDaNota
		{
			get
			{
				return this._NumeroDaNota;
			}
			set
			{
				// NumeroDaNota is not checked for sign or uniqueness in this class. A negative
				// number or one reused by another row is stored like any other.
				if ((this._NumeroDaNota != value))
				{
					this._NumeroDaNota = value;
					this.SendPropertyChanged("NumeroDaNota");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string CodigoDeVerificacao
		{
			get
			{
				return this._CodigoDeVerificacao;
			}
			set
			{
				if ((string.Equals(this._CodigoDeVerificacao, value) == false))
				{
					this._CodigoDeVerificacao = value;
					this.SendPropertyChanged("CodigoDeVerificacao");
				}
			}
		}

		/// <summary>
		/// DataDeEmissao is non-nullable, so a new instance starts at DateTime.MinValue rather than
		/// "no date". Nothing in this class rejects that value before saving.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public DateTime DataDeEmissao
		{
			get
			{
				return this._DataDeEmissao;
			}
			set
			{
				// DateTime inequality compares ticks only and ignores Kind. Assigning the same
				// instant marked Utc over a value marked Local counts as equal, so the field keeps
				// its old Kind and no notification is sent.
				if ((this._DataDeEmissao != value))
				{
					this._DataDeEmissao = value;
					this.SendPropertyChanged("DataDeEmissao");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string NomeDoCfop
		{
			get
			{
				return this._NomeDoCfop;
			}
			set
			{
				if ((string.Equals(this._NomeDoCfop, value) == false))
				{
					this._NomeDoCfop = value;
					this.SendPropertyChanged("NomeDoCfop");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string NomeDoCliente
		{
			get
			{
				return this._NomeDoCliente;
			}
			set
			{
				if ((string.Equals(this._NomeDoCliente, value) == false))
				{
					this._NomeDoCliente = value;
					this.SendPropertyChanged("NomeDoCliente");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string NomeFantasiaDoCliente
		{
			get
			{
				return this._NomeFantasiaDoCliente;
			}
			set
			{
				if ((string.Equals(this._NomeFantasiaDoCliente, value) == false))
				{
					this._NomeFantasiaDoCliente = value;
					this.SendPropertyChanged("NomeFantasiaDoCliente");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string EnderecoDoCliente
		{
			get
			{
				return this._EnderecoDoCliente;
			}
			set
			{
				if ((string.Equals(this._EnderecoDoCliente, value) == false))
				{
					this._EnderecoDoCliente = value;
					this.SendPropertyChanged("EnderecoDoCliente");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string CepDoCliente
		{
			get
			{
				return this._CepDoCliente;
			}
			set
			{
				if ((string.Equals(this._CepDoCliente, value) == false))
				{
					this._CepDoCliente = value;
					this.SendPropertyChanged("CepDoCliente");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string MunicipioDoCliente
		{
			get
			{
				return this._MunicipioDoCliente;
			}
			set
			{
				if ((string.Equals(this._MunicipioDoCliente, value) == false))
				{
					this._MunicipioDoCliente = value;
					this.SendPropertyChanged("MunicipioDoCliente");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string EstadoDoCliente
		{
			get
			{
				return this._EstadoDoCliente;
			}
			set
			{
				if ((string.Equals(this._EstadoDoCliente, value) == false))
				{
					this._EstadoDoCliente = value;
					this.SendPropertyChanged("EstadoDoCliente");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string EmailDoCliente
		{
			get
			{
				return this._EmailDoCliente;
			}
			set
			{
				if ((string.Equals(this._EmailDoCliente, value) == false))
				{
					this._EmailDoCliente = value;
					this.SendPropertyChanged("EmailDoCliente");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string CnpjCpfDoCliente
		{
			get
			{
				return this._CnpjCpfDoCliente;
			}
			set
			{
				// The value is kept exactly as assigned. Punctuation or padding is not stripped,
				// so two spellings of the same number compare as different in this setter.
				if ((string.Equals(this._CnpjCpfDoCliente, value) == false))
				{
					this._CnpjCpfDoCliente = value;
					this.SendPropertyChanged("CnpjCpfDoCliente");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string InscricaoEstadualDoCliente
		{
			get
			{
				return this._InscricaoEstadualDoCliente;
			}
			set
			{
				if ((string.Equals(this._InscricaoEstadualDoCliente, value) == false))
				{
					this._InscricaoEstadualDoCliente = value;
					this.SendPropertyChanged("InscricaoEstadualDoCliente");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string CondicoesDePagamento
		{
			get
			{
				return this._CondicoesDePagamento;
			}
			set
			{
				if ((string.Equals(this._CondicoesDePagamento, value) == false))
				{
					this._CondicoesDePagamento = value;
					this.SendPropertyChanged("CondicoesDePagamento");
				}
			}
		}

		/// <summary>
		/// DataDeVencimento is nullable. Going from a date to null, or from null to a date, is a
		/// change. Two nulls are equal and send nothing.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public DateTime? DataDeVencimento
		{
			get
			{
				return this._DataDeVencimento;
			}
			set
			{
				if ((this._DataDeVencimento != value))
				{
					this._DataDeVencimento = value;
					this.SendPropertyChanged("DataDeVencimento");
				}
			}
		}

		/// <summary>
		/// ValorTotalBruto, ValorImpostosRetidos and ValorTotalLiquido are stored independently. No
		/// setter here derives one from the others, so any agreement between them is up to the code
		/// that assigns them.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public decimal ValorTotalBruto
		{
			get
			{
				return this._ValorTotalBruto;
			}
			set
			{
				// Decimal equality ignores scale. Setting 10.50m over 10.5m counts as equal, so
				// the field keeps 10.5m and no notification is sent, although the two print
				// differently.
				if ((this._ValorTotalBruto != value))
				{
					this._ValorTotalBruto = value;
					this.SendPropertyChanged("ValorTotalBruto");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public decimal ValorImpostosRetidos
		{
			get
			{
				return this._ValorImpostosRetidos;
			}
			set
			{
				if ((this._ValorImpostosRetidos != value))
				{
					this._ValorImpostosRetidos = value;
					this.SendPropertyChanged("ValorImpostosRetidos");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public decimal ValorTotalLiquido
		{
			get
			{
				return this._ValorTotalLiquido;
			}
			set
			{
				if ((this._ValorTotalLiquido != value))
				{
					this._ValorTotalLiquido = value;
					this.SendPropertyChanged("ValorTotalLiquido");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public DateTime? DataDoCancelamento
		{
			get
			{
				return this._DataDoCancelamento;
			}
			set
			{
				// Setting DataDoCancelamento affects only this column. No other property in this
				// class reacts to it, and the stored totals remain unchanged.
				if ((this._DataDoCancelamento != value))
				{
					this._DataDoCancelamento = value;
					this.SendPropertyChanged("DataDoCancelamento");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string ModoDeDescricaoDosServicos
		{
			get
			{
				return this._ModoDeDescricaoDosServicos;
			}
			set
			{
				if ((string.Equals(this._ModoDeDescricaoDosServicos, value) == false))
				{
					this._ModoDeDescricaoDosServicos = value;
					this.SendPropertyChanged("ModoDeDescricaoDosServicos");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int? NumeroDoRPS
		{
			get
			{
				return this._NumeroDoRPS;
			}
			set
			{
				// 0 and null are different values for int?. Setting 0 over null stores 0 and
				// notifies, and the column then holds 0 instead of NULL.
				if ((this._NumeroDoRPS != value))
				{
					this._NumeroDoRPS = value;
					this.SendPropertyChanged("NumeroDoRPS");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int? IdLoteDeRPS
		{
			get
			{
				return this._IdLoteDeRPS;
			}
			set
			{
				// IdLoteDeRPS accepts null, so an instance need not belong to any lot. The class
				// does not check that NumeroDoRPS and IdLoteDeRPS are both set or both null.
				if ((this._IdLoteDeRPS != value))
				{
					this._IdLoteDeRPS = value;
					this.SendPropertyChanged("IdLoteDeRPS");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int? NaturezaTributacaoMunicipal
		{
			get
			{
				return this._NaturezaTributacaoMunicipal;
			}
			set
			{
				// NaturezaTributacaoMunicipal is kept as a nullable number with no range check.
				// Any int, or null, is stored and persisted unchanged.
				if ((this._NaturezaTributacaoMunicipal != value))
				{
					this._NaturezaTributacaoMunicipal = value;
					this.SendPropertyChanged("NaturezaTributacaoMunicipal");
				}
			}
		}

		/// <summary>
		/// OptanteSimplesNacional is kept as a string rather than a bool, so whatever text the
		/// column holds comes through unchanged. Its setter compares by exact characters, like the
		/// other string columns.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string OptanteSimplesNacional
		{
			get
			{
				return this._OptanteSimplesNacional;
			}
			set
			{
				if ((string.Equals(this._OptanteSimplesNacional, value) == false))
				{
					this._OptanteSimplesNacional = value;
					this.SendPropertyChanged("OptanteSimplesNacional");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string IncentivadorCultural
		{
			get
			{
				return this._IncentivadorCultural;
			}
			set
			{
				// IncentivadorCultural is also textual. A change only in letter case still counts
				// as a new value, is stored and is notified.
				if ((string.Equals(this._IncentivadorCultural, value) == false))
				{
					this._IncentivadorCultural = value;
					this.SendPropertyChanged("IncentivadorCultural");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int? IdRegimeTributacaoMunicipal
		{
			get
			{
				return this._IdRegimeTributacaoMunicipal;
			}
			set
			{
				if ((this._IdRegimeTributacaoMunicipal != value))
				{
					this._IdRegimeTributacaoMunicipal = value;
					this.SendPropertyChanged("IdRegimeTributacaoMunicipal");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int? IdServicoISS
		{
			get
			{
				return this._IdServicoISS;
			}
			set
			{
				// IdServicoISS behaves like the other int? keys: null means the column is NULL,
				// and 0 is a real value distinct from it.
				if ((this._IdServicoISS != value))
				{
					this._IdServicoISS = value;
					this.SendPropertyChanged("IdServicoISS");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string NumeroDoEnderecoDoCliente
		{
			get
			{
				return this._NumeroDoEnderecoDoCliente;
			}
			set
			{
				if ((string.Equals(this._NumeroDoEnderecoDoCliente, value) == false))
				{
					this._NumeroDoEnderecoDoCliente = value;
					this.SendPropertyChanged("NumeroDoEnderecoDoCliente");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string ComplementoDoEnderecoDoCliente
		{
			get
			{
				return this._ComplementoDoEnderecoDoCliente;
			}
			set
			{
				if ((string.Equals(this._ComplementoDoEnderecoDoCliente, value) == false))
				{
					this._ComplementoDoEnderecoDoCliente = value;
					this.SendPropertyChanged("ComplementoDoEnderecoDoCliente");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string BairroDoCliente
		{
			get
			{
				return this._BairroDoCliente;
			}
			set
			{
				if ((string.Equals(this._BairroDoCliente, value) == false))
				{
					this._BairroDoCliente = value;
					this.SendPropertyChanged("BairroDoCliente");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string CodigoDoIbgeDoMunicipioDoCliente
		{
			get
			{
				return this._CodigoDoIbgeDoMunicipioDoCliente;
			}
			set
			{
				if ((string.Equals(this._CodigoDoIbgeDoMunicipioDoCliente, value) == false))
				{
					// The code is held as a string, so any leading zeros survive. It is compared
					// character by character, with no numeric meaning.
					this._CodigoDoIbgeDoMunicipioDoCliente = value;
					this.SendPropertyChanged("CodigoDoIbgeDoMunicipioDoCliente");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public decimal ValorDeducoes
		{
			get
			{
				return this._ValorDeducoes;
			}
			set
			{
				// Same scale rule as the other decimals: 0m and 0.00m are equal here, so one
				// replacing the other leaves the field and its listeners untouched.
				if ((this._ValorDeducoes != value))
				{
					this._ValorDeducoes = value;
					this.SendPropertyChanged("ValorDeducoes");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public decimal ValorDescontoIncondicionado
		{
			get
			{
				return this._ValorDescontoIncondicionado;
			}
			set
			{
				if ((this._ValorDescontoIncondicionado != value))
				{
					this._ValorDescontoIncondicionado = value;
					this.SendPropertyChanged("ValorDescontoIncondicionado");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public decimal ValorDescontoCondicionado
		{
			get
			{
				return this._ValorDescontoCondicionado;
			}
			set
			{
				if ((this._ValorDescontoCondicionado != value))
				{
					this._ValorDescontoCondicionado = value;
					this.SendPropertyChanged("ValorDescontoCondicionado");
				}
			}
		}

		/// <summary>
		/// The column is declared smallint while the property is bool, so LINQ to SQL converts
		/// between the two types when it reads and writes this column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
		public bool BaseDeCalculoPersonalizada
		{
			get
			{
				return this._BaseDeCalculoPersonalizada;
			}
			set
			{
				// Since bool has only two values, the setter notifies only on a real flip.
				// Assigning true to a field that is already true does nothing.
				if ((this._BaseDeCalculoPersonalizada != value))
				{
					this._BaseDeCalculoPersonalizada = value;
					this.SendPropertyChanged("BaseDeCalculoPersonalizada");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string InscricaoMunicipalDoCliente
		{
			get
			{
				return this._InscricaoMunicipalDoCliente;
			}
			set
			{
				if ((string.Equals(this._InscricaoMunicipalDoCliente, value) == false))
				{
					this._InscricaoMunicipalDoCliente = value;
					this.SendPropertyChanged("InscricaoMunicipalDoCliente");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string NomeDoMunicipioDePrestacao
		{
			get
			{
				return this._NomeDoMunicipioDePrestacao;
			}
			set
			{
				if ((string.Equals(this._NomeDoMunicipioDePrestacao, value) == false))
				{
					this._NomeDoMunicipioDePrestacao = value;
					this.SendPropertyChanged("NomeDoMunicipioDePrestacao");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string CodigoDoIbgeDoMunicipioDePrestacao
		{
			get
			{
				return this._CodigoDoIbgeDoMunicipioDePrestacao;
			}
			set
			{
				if ((string.Equals(this._CodigoDoIbgeDoMunicipioDePrestacao, value) == false))
				{
					this._CodigoDoIbgeDoMunicipioDePrestacao = value;
					this.SendPropertyChanged("CodigoDoIbgeDoMunicipioDePrestacao");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int IdAnoAgricola
		{
			get
			{
				return this._IdAnoAgricola;
			}
			set
			{
				// IdAnoAgricola is non-nullable, unlike IdCfop. An instance created without
				// assigning it is saved with 0.
				if ((this._IdAnoAgricola != value))
				{
					this._IdAnoAgricola = value;
					this.SendPropertyChanged("IdAnoAgricola");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string DiscriminacaoDosServicos
		{
			get
			{
				return this._DiscriminacaoDosServicos;
			}
			set
			{
				// DiscriminacaoDosServicos can be long text. The comparison still runs over the
				// full string on every assignment, and an unchanged text sends no notification.
				if ((string.Equals(this._DiscriminacaoDosServicos, value) == false))
				{
					this._DiscriminacaoDosServicos = value;
					this.SendPropertyChanged("DiscriminacaoDosServicos");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public DateTime? DataDeReferencia
		{
			get
			{
				return this._DataDeReferencia;
			}
			set
			{
				// DataDeReferencia follows the same rules as the other nullable dates. Kind is
				// ignored when comparing, and two nulls count as equal.
				if ((this._DataDeReferencia != value))
				{
					this._DataDeReferencia = value;
					this.SendPropertyChanged("DataDeReferencia");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string CodigoCnae
		{
			get
			{
				return this._CodigoCnae;
			}
			set
			{
				if ((string.Equals(this._CodigoCnae, value) == false))
				{
					this._CodigoCnae = value;
					this.SendPropertyChanged("CodigoCnae");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string ChaveDeAcesso
		{
			get
			{
				return this._ChaveDeAcesso;
			}
			set
			{
				// ChaveDeAcesso and LinkNFSe are stored as plain strings, with no check of their
				// length or format before they reach the column.
				if ((string.Equals(this._ChaveDeAcesso, value) == false))
				{
					this._ChaveDeAcesso = value;
					this.SendPropertyChanged("ChaveDeAcesso");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string LinkNFSe
		{
			get
			{
				return this._LinkNFSe;
			}
			set
			{
				if ((string.Equals(this._LinkNFSe, value) == false))
				{
					this._LinkNFSe = value;
					this.SendPropertyChanged("LinkNFSe");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string DescricaoResumida
		{
			get
			{
				return this._DescricaoResumida;
			}
			set
			{
				if ((string.Equals(this._DescricaoResumida, value) == false))
				{
					this._DescricaoResumida = value;
					this.SendPropertyChanged("DescricaoResumida");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public decimal ValorDoReembolso
		{
			get
			{
				return this._ValorDoReembolso;
			}
			set
			{
				// ValorDoReembolso is held separately from ValorTotalDaNota below. This class does
				// not add one into the other.
				if ((this._ValorDoReembolso != value))
				{
					this._ValorDoReembolso = value;
					this.SendPropertyChanged("ValorDoReembolso");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public decimal ValorTotalDaNota
		{
			get
			{
				return this._ValorTotalDaNota;
			}
			set
			{
				// ValorTotalDaNota is the last mapped column and follows the same compare, store,
				// then notify order. Its scale is kept as first assigned when only trailing zeros
				// differ.
				if ((this._ValorTotalDaNota != value))
				{
					this._ValorTotalDaNota = value;
					this.SendPropertyChanged("ValorTotalDaNota");
				}
			}
		}
	}
}
