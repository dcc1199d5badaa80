/*
 * Maps one row of the OrdemDeServico table to an object for LINQ to SQL, extending BasicEntity
 * with one private field and one public column property per column. Every property setter compares
 * the incoming value with its backing field and, only when they differ, stores it and then calls
 * SendPropertyChanged with the property's name. Id and TimeStamp override base members and carry
 * the key and row-version mappings. The remaining properties are plain columns whose names come
 * from the property names.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Linq.Expressions;
using Domain.entity;


namespace DataAccess.Entity
{
    /// <summary>
    /// No ColumnAttribute here sets a Name, so LINQ to SQL maps each property to a column of the
    /// same name. Renaming a property therefore also renames the column it expects in this table.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="OrdemDeServico")]
	public class OrdemDeServicoEntity : BasicEntity
	{
		
		/// <summary>
		/// Hiding the backing fields from the debugger leaves only the public properties visible
		/// when an instance is inspected.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _Id;
		
		/// <summary>
		/// Holds the row version as a byte array. LINQ to SQL treats a version column as
		/// database-generated and refreshes it after each insert or update.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdAnoAgricola;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Safra;
		
		/// <summary>
		/// The DateTime fields are not nullable, so a new instance that is never assigned starts at
		/// DateTime.MinValue rather than null.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.DateTime _DataDeEmissao;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.DateTime _DataExecucaoInicial;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.DateTime _DataExecucaoFinal;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdUsuario;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdFazenda;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdOperacaoAgricola;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdCultura;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Situacao;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _QuantidadeDeLavouras;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _AreaTotal;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Observacao;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Numero;
		
		/// <summary>
		/// The Nullable fields pair with columns that may hold NULL. A NULL read from the row
		/// arrives here as null rather than as a default number or date.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<decimal> _ValorPorHa;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<System.DateTime> _DataLiquidacao;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<System.DateTime> _DataCancelamento;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _MotivoCancelamento;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdContratoDeServico;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _Vazao;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _CapacidadeDoTanque;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _NumerodeTanques;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<decimal> _UmidadeRelativa;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<decimal> _Temperatura;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<decimal> _VelocidadeDoVento;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdAutorizacaoDePagamento;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<int> _QuantidadeDeAgua;

        /// <summary>
        /// No Storage is named, so LINQ to SQL sets this property, not _Id, when loading a row and
        /// when writing back the value generated on insert. The setter's notification therefore
        /// also runs at those times. IsDbGenerated keeps the value out of INSERT statements.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                // Skipping equal values keeps SendPropertyChanged from firing when a value is
                // reassigned unchanged. For example, setting Id to 5 when it is already 5 does
                // nothing.
                if ((this._Id != value))
                {
                    this._Id = value;
                    // The string passed must match the property name exactly, and the compiler
                    // does not check it. Renaming the property means updating this literal too.
                    this.SendPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// IsVersion makes LINQ to SQL include this value in the WHERE clause of updates and
        /// deletes. If the row changed in the database after it was read, SubmitChanges raises a
        /// ChangeConflictException instead of overwriting it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this._TimeStamp;
            }
            set
            {
                // For byte[] the != operator compares references. Assigning a different array with
                // identical bytes still counts as a change and notifies, while changing the
                // current array in place does not.
                if ((this._TimeStamp != value))
                {
                    this._TimeStamp = value;
                    this.SendPropertyChanged("TimeStamp");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdAnoAgricola
        {
            get
            {
                return this._IdAnoAgricola;
            }
            set
            {
                if ((this._IdAnoAgricola != value))
                {
                    this._IdAnoAgricola = value;
                    this.SendPropertyChanged("IdAnoAgricola");
                }
            }
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Safra
		{
			get
			{
				return this._Safra;
			}
			set
			{
				// String != compares contents, so a new string with the same text is ignored. Null
				// and an empty string count as different values.
				if ((this._Safra != value))
				{
					this._Safra = value;
					this.SendPropertyChanged("Safra");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.DateTime DataDeEmissao
		{
			get
			{
				return this._DataDeEmissao;
			}
			set
			{
				// DateTime equality compares only ticks and ignores Kind. Assigning the same
				// instant with a different Kind leaves both the stored value and its Kind
				// unchanged.
				if ((this._DataDeEmissao != value))
				{
					this._DataDeEmissao = value;
					this.SendPropertyChanged("DataDeEmissao");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.DateTime DataExecucaoInicial
		{
			get
			{
				return this._DataExecucaoInicial;
			}
			set
			{
				if ((this._DataExecucaoInicial != value))
				{
					this._DataExecucaoInicial = value;
					this.SendPropertyChanged("DataExecucaoInicial");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.DateTime DataExecucaoFinal
		{
			get
			{
				return this._DataExecucaoFinal;
			}
			set
			{
				if ((this._DataExecucaoFinal != value))
				{
					this._DataExecucaoFinal = value;
					this.SendPropertyChanged("DataExecucaoFinal");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdUsuario
        {
            get
            {
                return this._IdUsuario;
            }
            set
            {
                if ((this._IdUsuario != value))
                {
                    this._IdUsuario = value;
                    this.SendPropertyChanged("IdUsuario");
                }
            }
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdFazenda
		{
			get
			{
				return this._IdFazenda;
			}
			set
			{
				if ((this._IdFazenda != value))
				{
					this._IdFazenda = value;
					this.SendPropertyChanged("IdFazenda");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdOperacaoAgricola
		{
			get
			{
				return this._IdOperacaoAgricola;
			}
			set
			{
				if ((this._IdOperacaoAgricola != value))
				{
					this._IdOperacaoAgricola = value;
					this.SendPropertyChanged("IdOperacaoAgricola");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdCultura
		{
			get
			{
				return this._IdCultura;
			}
			set
			{
				if ((this._IdCultura != value))
				{
					this._IdCultura = value;
					this.SendPropertyChanged("IdCultura");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Situacao
		{
			get
			{
				return this._Situacao;
			}
			set
			{
				if ((this._Situacao != value))
				{
					this._Situacao = value;
					this.SendPropertyChanged("Situacao");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int QuantidadeDeLavouras
        {
            get
            {
                return this._QuantidadeDeLavouras;
            }
            set
            {
                if ((this._QuantidadeDeLavouras != value))
                {
                    this._QuantidadeDeLavouras = value;
                    this.SendPropertyChanged("QuantidadeDeLavouras");
                }
            }
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal AreaTotal
		{
			get
			{
				return this._AreaTotal;
			}
			set
			{
				// Decimal equality is by numeric value, so assigning 10.50m after 10.5m counts as
				// no change. The stored value keeps its one decimal place.
				if ((this._AreaTotal != value))
				{
					this._AreaTotal = value;
					this.SendPropertyChanged("AreaTotal");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Observacao
		{
			get
			{
				return this._Observacao;
			}
			set
			{
				if ((this._Observacao != value))
				{
					this._Observacao = value;
					this.SendPropertyChanged("Observacao");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Numero
		{
			get
			{
				return this._Numero;
			}
			set
			{
				if ((this._Numero != value))
				{
					this._Numero = value;
					this.SendPropertyChanged("Numero");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<decimal> ValorPorHa
		{
			get
			{
				return this._ValorPorHa;
			}
			set
			{
				// The lifted != treats two nulls as equal and null versus any number as different.
				// Changing 12.3m to null notifies, but assigning null when the value is already
				// null does not.
				if ((this._ValorPorHa != value))
				{
					this._ValorPorHa = value;
					this.SendPropertyChanged("ValorPorHa");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<System.DateTime> DataLiquidacao
		{
			get
			{
				return this._DataLiquidacao;
			}
			set
			{
				if ((this._DataLiquidacao != value))
				{
					this._DataLiquidacao = value;
					this.SendPropertyChanged("DataLiquidacao");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<System.DateTime> DataCancelamento
		{
			get
			{
				return this._DataCancelamento;
			}
			set
			{
				if ((this._DataCancelamento != value))
				{
					this._DataCancelamento = value;
					this.SendPropertyChanged("DataCancelamento");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string MotivoCancelamento
		{
			get
			{
				return this._MotivoCancelamento;
			}
			set
			{
				if ((this._MotivoCancelamento != value))
				{
					this._MotivoCancelamento = value;
					this.SendPropertyChanged("MotivoCancelamento");
				}
			}
		}
		
		/// <summary>
		/// A null here leaves the column NULL, so no id is stored. This class does not check a
		/// non-null value against any other table.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<int> IdContratoDeServico
		{
			get
			{
				return this._IdContratoDeServico;
			}
			set
			{
				if ((this._IdContratoDeServico != value))
				{
					this._IdContratoDeServico = value;
					this.SendPropertyChanged("IdContratoDeServico");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int Vazao
		{
			get
			{
				return this._Vazao;
			}
			set
			{
				if ((this._Vazao != value))
				{
					this._Vazao = value;
					this.SendPropertyChanged("Vazao");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int CapacidadeDoTanque
		{
			get
			{
				return this._CapacidadeDoTanque;
			}
			set
			{
				if ((this._CapacidadeDoTanque != value))
				{
					this._CapacidadeDoTanque = value;
					this.SendPropertyChanged("CapacidadeDoTanque");
				}
			}
		}
		
		/// <summary>
		/// Unlike the int tank capacity, this is a decimal, so it can carry a fractional count such
		/// as 2.5.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal NumerodeTanques
		{
			get
			{
				return this._NumerodeTanques;
			}
			set
			{
				if ((this._NumerodeTanques != value))
				{
					this._NumerodeTanques = value;
					this.SendPropertyChanged("NumerodeTanques");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<decimal> UmidadeRelativa
		{
			get
			{
				return this._UmidadeRelativa;
			}
			set
			{
				if ((this._UmidadeRelativa != value))
				{
					this._UmidadeRelativa = value;
					this.SendPropertyChanged("UmidadeRelativa");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<decimal> Temperatura
		{
			get
			{
				return this._Temperatura;
			}
			set
			{
				if ((this._Temperatura != value))
				{
					this._Temperatura = value;
					this.SendPropertyChanged("Temperatura");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<decimal> VelocidadeDoVento
		{
			get
			{
				return this._VelocidadeDoVento;
			}
			set
			{
				if ((this._VelocidadeDoVento != value))
				{
					this._VelocidadeDoVento = value;
					this.SendPropertyChanged("VelocidadeDoVento");
				}
			}
		}
		
		/// <summary>
		/// Nullable like IdContratoDeServico, so a row without this id round-trips as null.
		/// Assigning 0 instead would store 0, not NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<int> IdAutorizacaoDePagamento
		{
			get
			{
				return this._IdAutorizacaoDePagamento;
			}
			set
			{
				if ((this._IdAutorizacaoDePagamento != value))
				{
					this._IdAutorizacaoDePagamento = value;
					this.SendPropertyChanged("IdAutorizacaoDePagamento");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<int> QuantidadeDeAgua
		{
			get
			{
				return this._QuantidadeDeAgua;
			}
			set
			{
				if ((this._QuantidadeDeAgua != value))
				{
					this._QuantidadeDeAgua = value;
					this.SendPropertyChanged("QuantidadeDeAgua");
				}
			}
		}
	}
}
