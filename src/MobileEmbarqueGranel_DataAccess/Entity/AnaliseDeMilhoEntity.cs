/*
 * Maps each row of the AnaliseDeMilho table to an object through LINQ to SQL attributes. Each row
 * holds an identity and row version, sample and vehicle identifiers, a set of weights with a
 * matching set of percentages, a type code and free text. Every property wraps a backing field:
 * the setter compares the old and new values, stores the new one only when they differ and then
 * calls the inherited OnPropertyChanged with the column name from Fields. No property computes or
 * checks another, so weights, percentages and totals agree only if whoever fills them keeps them
 * in step.
 */
namespace DataAccess.Entity
{
    using System;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;
    using Domain.entity;

    #region Metadata
    /// <summary>
	///Esta classe é uma representação da tabela AnaliseDeMilho do banco dados com a finalidade de mapear as colunas e armazernar os dados
    /// </summary> 
    #endregion
    [global::System.Data.Linq.Mapping.TableAttribute(Name="AnaliseDeMilho")]
    public class AnaliseDeMilhoEntity : BasicEntity
	{
		
		/// <summary>
		/// Fields are hidden from the debugger so watch windows list each value once, through its
		/// property.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _id;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _timeStamp;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _idEmpresa;
		/// <summary>
		/// String columns such as this one start as null until they are assigned or loaded.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _numeroDaAmostra;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.DateTime _dataEHora;
		/// <summary>
		/// A null here maps to a database NULL, which is distinct from a supplier id of 0.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private global::System.Nullable<int> _idFornecedor;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _placaDoVeiculo;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private global::System.Nullable<int> _idPesagem;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _pesoAmostraSuja;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _pesoAmostraLimpa;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _pesoImpurezas;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _pesoQuebrados;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _pesoCarunchados;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _pesoArdidos;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _pesoAvariados;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _pesoArdidosEAvariados;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _pesoSadiosQuebrados;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _pesoGraosBons;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _percentualUmidade;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _percentualAmostraSuja;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _percentualAmostraLimpa;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _percentualImpurezas;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _percentualQuebrados;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _percentualCarunchados;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _percentualArdidos;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _percentualAvariados;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _percentualArdidosEAvariados;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _percentualSadiosQuebrados;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _percentualGraosBons;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _tipo;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _numeroNotaFiscal;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _observacoes;
		
        #region Properties
        /// <summary>
        /// The database generates this key on insert, and LINQ to SQL copies it back into the
        /// property afterwards.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
		public override int Id
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					this._id = value;
                    this.OnPropertyChanged(Fields.Id.Name);
				}
			}
		}
		
		/// <summary>
		/// Row version column. LINQ to SQL includes it in update and delete conditions, so a row
		/// that someone else changed since loading causes a conflict instead of being overwritten.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
		public override byte[] TimeStamp
		{
			get
			{
				return this._timeStamp;
			}
			set
			{
				// A freshly loaded array is never the same instance as the old one, so every
				// refresh notifies, even when the bytes match.
				if ((object.Equals(this._timeStamp, value) != true))
				{
					this._timeStamp = value;
                    this.OnPropertyChanged(Fields.TimeStamp.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdEmpresa
		{
			get
			{
				return this._idEmpresa;
			}
			set
			{
				if ((this._idEmpresa != value))
				{
					this._idEmpresa = value;
                    this.OnPropertyChanged(Fields.IdEmpresa.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string NumeroDaAmostra
		{
			get
			{
				return this._numeroDaAmostra;
			}
			set
			{
				// The static string.Equals compares ordinally and treats two nulls as equal. Null
				// to null is silent, while null to an empty string counts as a change.
				if ((string.Equals(this._numeroDaAmostra, value) != true))
				{
					this._numeroDaAmostra = value;
                    this.OnPropertyChanged(Fields.NumeroDaAmostra.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.DateTime DataEHora
		{
			get
			{
				return this._dataEHora;
			}
			set
			{
				// DateTime inequality compares ticks only, so a value with the same ticks but a
				// different Kind (local versus UTC) is not stored and raises nothing.
				if ((this._dataEHora != value))
				{
					this._dataEHora = value;
                    this.OnPropertyChanged(Fields.DataEHora.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public global::System.Nullable<int> IdFornecedor
		{
			get
			{
				return this._idFornecedor;
			}
			set
			{
				// Nullable comparison is lifted: null versus null is equal, and null versus 0
				// differs. Clearing an id of 0 to null therefore notifies.
				if ((this._idFornecedor != value))
				{
					this._idFornecedor = value;
                    this.OnPropertyChanged(Fields.IdFornecedor.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string PlacaDoVeiculo
		{
			get
			{
				return this._placaDoVeiculo;
			}
			set
			{
				// The plate is stored exactly as given, and because the comparison is ordinal, a
				// difference only in case or spacing counts as a change.
				if ((string.Equals(this._placaDoVeiculo, value) != true))
				{
					this._placaDoVeiculo = value;
                    this.OnPropertyChanged(Fields.PlacaDoVeiculo.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public global::System.Nullable<int> IdPesagem
		{
			get
			{
				return this._idPesagem;
			}
			set
			{
				// An optional link held only as an id. No association attribute or navigation
				// property ties it to another entity in this class.
				if ((this._idPesagem != value))
				{
					this._idPesagem = value;
                    this.OnPropertyChanged(Fields.IdPesagem.Name);
				}
			}
		}
		
		/// <summary>
		/// Weights are decimal, and the != test ignores trailing zeros. Replacing 1.0 with 1.00
		/// counts as equal, so the setter keeps the old value with its original scale and raises no
		/// notification.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PesoAmostraSuja
		{
			get
			{
				return this._pesoAmostraSuja;
			}
			set
			{
				if ((this._pesoAmostraSuja != value))
				{
					this._pesoAmostraSuja = value;
                    this.OnPropertyChanged(Fields.PesoAmostraSuja.Name);
				}
			}
		}
		
		/// <summary>
		/// Nothing here checks this weight against PesoAmostraSuja or rejects negatives; any
		/// decimal is accepted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PesoAmostraLimpa
		{
			get
			{
				return this._pesoAmostraLimpa;
			}
			set
			{
				if ((this._pesoAmostraLimpa != value))
				{
					this._pesoAmostraLimpa = value;
                    this.OnPropertyChanged(Fields.PesoAmostraLimpa.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PesoImpurezas
		{
			get
			{
				return this._pesoImpurezas;
			}
			set
			{
				if ((this._pesoImpurezas != value))
				{
					this._pesoImpurezas = value;
                    this.OnPropertyChanged(Fields.PesoImpurezas.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PesoQuebrados
		{
			get
			{
				return this._pesoQuebrados;
			}
			set
			{
				if ((this._pesoQuebrados != value))
				{
					this._pesoQuebrados = value;
                    this.OnPropertyChanged(Fields.PesoQuebrados.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PesoCarunchados
		{
			// Like the weights before it, this one notifies under its own name from Fields, so a
			// listener can react to a single weight without watching the rest.
			get
			{
				return this._pesoCarunchados;
			}
			set
			{
				if ((this._pesoCarunchados != value))
				{
					this._pesoCarunchados = value;
                    this.OnPropertyChanged(Fields.PesoCarunchados.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PesoArdidos
		{
			get
			{
				return this._pesoArdidos;
			}
			set
			{
				if ((this._pesoArdidos != value))
				{
					this._pesoArdidos = value;
                    this.OnPropertyChanged(Fields.PesoArdidos.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PesoAvariados
		{
			get
			{
				return this._pesoAvariados;
			}
			set
			{
				if ((this._pesoAvariados != value))
				{
					this._pesoAvariados = value;
                    this.OnPropertyChanged(Fields.PesoAvariados.Name);
				}
			}
		}
		
		/// <summary>
		/// Stored as its own column. No code here derives it from PesoArdidos and PesoAvariados, so
		/// callers must set it separately to keep the three in step.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PesoArdidosEAvariados
		{
			get
			{
				return this._pesoArdidosEAvariados;
			}
			set
			{
				if ((this._pesoArdidosEAvariados != value))
				{
					this._pesoArdidosEAvariados = value;
                    this.OnPropertyChanged(Fields.PesoArdidosEAvariados.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PesoSadiosQuebrados
		{
			get
			{
				return this._pesoSadiosQuebrados;
			}
			set
			{
				if ((this._pesoSadiosQuebrados != value))
				{
					this._pesoSadiosQuebrados = value;
                    this.OnPropertyChanged(Fields.PesoSadiosQuebrados.Name);
				}
			}
		}
		
		/// <summary>
		/// Set independently of the other weights, so changing any of them leaves this value
		/// untouched.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PesoGraosBons
		{
			get
			{
				return this._pesoGraosBons;
			}
			set
			{
				if ((this._pesoGraosBons != value))
				{
					this._pesoGraosBons = value;
                    this.OnPropertyChanged(Fields.PesoGraosBons.Name);
				}
			}
		}
		
		/// <summary>
		/// Percentages are stored as given with no range check. Whether they hold 0 to 100 or a
		/// fraction depends on the code that fills them.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PercentualUmidade
		{
			get
			{
				return this._percentualUmidade;
			}
			set
			{
				if ((this._percentualUmidade != value))
				{
					this._percentualUmidade = value;
                    this.OnPropertyChanged(Fields.PercentualUmidade.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PercentualAmostraSuja
		{
			get
			{
				return this._percentualAmostraSuja;
			}
			set
			{
				if ((this._percentualAmostraSuja != value))
				{
					this._percentualAmostraSuja = value;
                    this.OnPropertyChanged(Fields.PercentualAmostraSuja.Name);
				}
			}
		}
		
		/// <summary>
		/// Independent of PercentualAmostraSuja; the class does not require the pair to add up to
		/// any total.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PercentualAmostraLimpa
		{
			get
			{
				return this._percentualAmostraLimpa;
			}
			set
			{
				if ((this._percentualAmostraLimpa != value))
				{
					this._percentualAmostraLimpa = value;
                    this.OnPropertyChanged(Fields.PercentualAmostraLimpa.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PercentualImpurezas
		{
			get
			{
				return this._percentualImpurezas;
			}
			set
			{
				if ((this._percentualImpurezas != value))
				{
					this._percentualImpurezas = value;
                    this.OnPropertyChanged(Fields.PercentualImpurezas.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PercentualQuebrados
		{
			get
			{
				return this._percentualQuebrados;
			}
			set
			{
				if ((this._percentualQuebrados != value))
				{
					this._percentualQuebrados = value;
                    this.OnPropertyChanged(Fields.PercentualQuebrados.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PercentualCarunchados
		{
			get
			{
				return this._percentualCarunchados;
			}
			set
			{
				if ((this._percentualCarunchados != value))
				{
					this._percentualCarunchados = value;
                    this.OnPropertyChanged(Fields.PercentualCarunchados.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PercentualArdidos
		{
			get
			{
				return this._percentualArdidos;
			}
			set
			{
				if ((this._percentualArdidos != value))
				{
					this._percentualArdidos = value;
                    this.OnPropertyChanged(Fields.PercentualArdidos.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PercentualAvariados
		{
			get
			{
				return this._percentualAvariados;
			}
			set
			{
				if ((this._percentualAvariados != value))
				{
					this._percentualAvariados = value;
                    this.OnPropertyChanged(Fields.PercentualAvariados.Name);
				}
			}
		}
		
		/// <summary>
		/// A separate column, not derived from PercentualArdidos and PercentualAvariados.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PercentualArdidosEAvariados
		{
			get
			{
				return this._percentualArdidosEAvariados;
			}
			set
			{
				if ((this._percentualArdidosEAvariados != value))
				{
					this._percentualArdidosEAvariados = value;
                    this.OnPropertyChanged(Fields.PercentualArdidosEAvariados.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PercentualSadiosQuebrados
		{
			get
			{
				return this._percentualSadiosQuebrados;
			}
			set
			{
				if ((this._percentualSadiosQuebrados != value))
				{
					this._percentualSadiosQuebrados = value;
                    this.OnPropertyChanged(Fields.PercentualSadiosQuebrados.Name);
				}
			}
		}
		
		/// <summary>
		/// Like the other percentages, this is not recomputed when PesoGraosBons changes.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PercentualGraosBons
		{
			get
			{
				return this._percentualGraosBons;
			}
			set
			{
				if ((this._percentualGraosBons != value))
				{
					this._percentualGraosBons = value;
                    this.OnPropertyChanged(Fields.PercentualGraosBons.Name);
				}
			}
		}
		
		/// <summary>
		/// The C# int is mapped to a smallint column, so values outside -32768 to 32767 fit the
		/// property but not the column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
		public int Tipo
		{
			get
			{
				return this._tipo;
			}
			set
			{
				if ((this._tipo != value))
				{
					this._tipo = value;
                    this.OnPropertyChanged(Fields.Tipo.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string NumeroNotaFiscal
		{
			get
			{
				return this._numeroNotaFiscal;
			}
			set
			{
				// Kept as text rather than a number, so leading zeros and any separators are
				// preserved as entered.
				if ((string.Equals(this._numeroNotaFiscal, value) != true))
				{
					this._numeroNotaFiscal = value;
                    this.OnPropertyChanged(Fields.NumeroNotaFiscal.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Observacoes
		{
			get
			{
				return this._observacoes;
			}
			set
			{
				// Free text with no length limit enforced in this class; any limit comes from the
				// column itself.
				if ((string.Equals(this._observacoes, value) != true))
				{
					this._observacoes = value;
                    this.OnPropertyChanged(Fields.Observacoes.Name);
				}
			}
		}
        #endregion
    }
}
