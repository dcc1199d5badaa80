/*
 * Maps one row of the OcorrenciaDeCobranca table through LINQ to SQL attributes, with one property
 * per column. Each setter compares the incoming value with its backing field. Only when the two
 * differ does it store the value and then call the inherited SendPropertyChanged with the matching
 * FieldNames entry, so writing an equal value raises nothing. Id and TimeStamp override base
 * members, which lets the shared base type see the key and the row version in the same way for
 * every entity. No Column attribute names a Storage field, so the mapping reads and writes values
 * through these property accessors.
 */
using System;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Data;
using System.Diagnostics;
using Domain.entity;

namespace DataAccess.Entity
{
	/// <summary>
	/// The Table name gives the mapped table. No Column attribute here sets a Name, so each column
	/// takes the name of its property.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="OcorrenciaDeCobranca")]
	public class OcorrenciaDeCobrancaEntity : Domain.entity.BasicEntity
	{
		/// <summary>
		/// Backing fields are hidden from the debugger's variable view, so only the public
		/// properties appear there.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _Id;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;

		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.DateTime _DataDaOcorrencia;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _IdArquivo;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _NossoNumero;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _IsPagamento;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _Codigo;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdTipo;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _Mensagem;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _ValorAbatimento;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _ValorDesconto;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _ValorMulta;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _ValorJuros;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _ValorOutrosAcrescimos;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _ValorPrincipal;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _Descricao;

    /// <summary>
    /// The database assigns this key on insert, and LINQ to SQL writes the generated value back
    /// through this setter once the insert is submitted.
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
				if ((this._Id != value))
				{
					this._Id = value;
                    // The field is written before SendPropertyChanged runs, so anything that call
                    // triggers and that reads Id gets the new value.
                    this.SendPropertyChanged(FieldNames.Id);
				}
			}
		}
		
		/// <summary>
		/// Because this is marked as the row version, LINQ to SQL compares it in update and delete
		/// statements for optimistic concurrency and refreshes it after each update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
		public override byte[] TimeStamp
		{
			get
			{
				return this._TimeStamp;
			}
			set
			{
				// Object.Equals on two arrays compares references. Assigning a new array with the
				// same bytes therefore still counts as a change and notifies, while replacing null
				// with null does not.
				if ((global::System.Object.Equals(this._TimeStamp, value) == false))
				{
					this._TimeStamp = value;
					this.SendPropertyChanged(FieldNames.TimeStamp);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.DateTime DataDaOcorrencia
		{
			get
			{
				return this._DataDaOcorrencia;
			}
			set
			{
				// DateTime equality compares ticks only. A value that differs only in Kind, such
				// as Utc against Local with the same ticks, is treated as unchanged.
				if ((this._DataDaOcorrencia != value))
				{
					this._DataDaOcorrencia = value;
                    this.SendPropertyChanged(FieldNames.DataDaOcorrencia);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdArquivo
		{
			get
			{
				return this._IdArquivo;
			}
			set
			{
				if ((this._IdArquivo != value))
				{
					this._IdArquivo = value;
                    this.SendPropertyChanged(FieldNames.IdArquivo);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string NossoNumero
		{
			get
			{
				return this._NossoNumero;
			}
			set
			{
				// The comparison is ordinal and so case-sensitive: changing abc to ABC stores the
				// new value and notifies, while replacing null with null does not.
				if ((string.Equals(this._NossoNumero, value, StringComparison.Ordinal) == false))
				{
					this._NossoNumero = value;
                    this.SendPropertyChanged(FieldNames.NossoNumero);
				}
			}
		}
		
		/// <summary>
		/// The bool property is declared against a smallint column type, so the mapping converts
		/// between bool and the numeric column when reading and writing.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
		public bool IsPagamento
		{
			get
			{
				return this._IsPagamento;
			}
			set
			{
				if ((this._IsPagamento != value))
				{
					this._IsPagamento = value;
					this.SendPropertyChanged(FieldNames.IsPagamento);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Codigo
		{
			get
			{
				return this._Codigo;
			}
			set
			{
				if ((string.Equals(this._Codigo, value, StringComparison.Ordinal) == false))
				{
					this._Codigo = value;
                    this.SendPropertyChanged(FieldNames.Codigo);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<int> IdTipo
		{
			get
			{
				return this._IdTipo;
			}
			set
			{
				// This is a lifted comparison on int?. Null against null is equal and skipped, but
				// null against 0 differs, so the first assignment of a value, or clearing it,
				// notifies.
				if ((this._IdTipo != value))
				{
					this._IdTipo = value;
					this.SendPropertyChanged(FieldNames.IdTipo);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Mensagem
		{
			get
			{
				return this._Mensagem;
			}
			set
			{
				if ((string.Equals(this._Mensagem, value, StringComparison.Ordinal) == false))
				{
					this._Mensagem = value;
					this.SendPropertyChanged(FieldNames.Mensagem);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ValorAbatimento
		{
			get
			{
				return this._ValorAbatimento;
			}
			set
			{
				// Decimal equality ignores scale. Setting 10.00m over a stored 10.0m counts as
				// equal, so the field keeps 10.0m and no notification is raised.
				if ((this._ValorAbatimento != value))
				{
					this._ValorAbatimento = value;
                    this.SendPropertyChanged(FieldNames.ValorAbatimento);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ValorDesconto
		{
			get
			{
				return this._ValorDesconto;
			}
			set
			{
				if ((this._ValorDesconto != value))
				{
					this._ValorDesconto = value;
                    this.SendPropertyChanged(FieldNames.ValorDesconto);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ValorMulta
		{
			get
			{
				return this._ValorMulta;
			}
			set
			{
				if ((this._ValorMulta != value))
				{
					this._ValorMulta = value;
                    this.SendPropertyChanged(FieldNames.ValorMulta);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ValorJuros
		{
			get
			{
				return this._ValorJuros;
			}
			set
			{
				if ((this._ValorJuros != value))
				{
					this._ValorJuros = value;
                    this.SendPropertyChanged(FieldNames.ValorJuros);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ValorOutrosAcrescimos
		{
			get
			{
				return this._ValorOutrosAcrescimos;
			}
			set
			{
				if ((this._ValorOutrosAcrescimos != value))
				{
					this._ValorOutrosAcrescimos = value;
                    this.SendPropertyChanged(FieldNames.ValorOutrosAcrescimos);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ValorPrincipal
		{
			get
			{
				return this._ValorPrincipal;
			}
			set
			{
				if ((this._ValorPrincipal != value))
				{
					this._ValorPrincipal = value;
                    this.SendPropertyChanged(FieldNames.ValorPrincipal);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Descricao
		{
			get
			{
				return this._Descricao;
			}
			set
			{
				// The same ordinal rule applies as for the other text columns. An empty string and
				// null are different values here, so swapping one for the other notifies.
				if ((string.Equals(this._Descricao, value, StringComparison.Ordinal) == false))
				{
					this._Descricao = value;
                    this.SendPropertyChanged(FieldNames.Descricao);
				}
			}
		}
	}
}
