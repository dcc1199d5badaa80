/*
 * Maps one row of the FolhaDePagamento table to a LINQ to SQL entity derived from BasicEntity.
 * Each private field backs one public property, and the ColumnAttribute on that property tells
 * LINQ to SQL which column it reads and writes. Every setter first compares the new value with the
 * stored one. Only when they differ does it store the value and pass the property name to the
 * inherited OnPropertyChanged, so assigning an equal value raises nothing. Id and TimeStamp
 * override members of BasicEntity; the other properties are declared only here.
 */
using System;
using System.Diagnostics;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using Domain.entity;
using Constants.Enum;


namespace DataAccess.Entity
{
	/// <summary>
	/// The table name is given explicitly, so renaming the class does not change which table it
	/// maps to.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="FolhaDePagamento")]
	public class FolhaDePagamentoEntity : BasicEntity
	{
		
		/// <summary>
		/// DebuggerBrowsable Never hides each backing field from debugger views, leaving only the
		/// public properties over them visible.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _Id;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdEmpresa;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdCentroDeCusto;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdAnoAgricola;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.DateTime _DataDeReferencia;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.DateTime _DataDeLancamento;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Historico;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _ContemProventos;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _ValorTotalLiquido;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _MatriculaCEI;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdFuncionario;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Categoria;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdImovelRural;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _IsConferida;
		
		/// <summary>
		/// IsDbGenerated means the database supplies the key on insert and LINQ to SQL writes it
		/// back into the entity. A new instance holds 0 here unless something assigns it first.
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
					this.OnPropertyChanged(new PropertyChangedEventArgs("Id"));
				}
			}
		}
		
		/// <summary>
		/// IsVersion marks the row-version column: LINQ to SQL compares it when updating or
		/// deleting the row to detect concurrent changes, and refreshes it afterwards, so its value
		/// comes from the database rather than from callers.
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
				// Arrays compare by reference here, so assigning a different array holding
				// identical bytes still counts as a change and raises the notification.
				if ((this._TimeStamp != value))
				{
					this._TimeStamp = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("TimeStamp"));
				}
			}
		}
		
		/// <summary>
		/// No Storage is named in these attributes, so LINQ to SQL loads values through the
		/// property setters. Materializing a row therefore also raises a notification for each
		/// column whose value differs from the field's default.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdEmpresa
		{
			get
			{
				return this._IdEmpresa;
			}
			set
			{
				if ((this._IdEmpresa != value))
				{
					this._IdEmpresa = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("IdEmpresa"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdCentroDeCusto
		{
			get
			{
				return this._IdCentroDeCusto;
			}
			set
			{
				if ((this._IdCentroDeCusto != value))
				{
					this._IdCentroDeCusto = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("IdCentroDeCusto"));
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
					this.OnPropertyChanged(new PropertyChangedEventArgs("IdAnoAgricola"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.DateTime DataDeReferencia
		{
			get
			{
				return this._DataDeReferencia;
			}
			set
			{
				// DateTime inequality compares ticks only, so assigning the same instant with a
				// different DateTimeKind is treated as no change.
				if ((this._DataDeReferencia != value))
				{
					this._DataDeReferencia = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("DataDeReferencia"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.DateTime DataDeLancamento
		{
			get
			{
				return this._DataDeLancamento;
			}
			set
			{
				if ((this._DataDeLancamento != value))
				{
					this._DataDeLancamento = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("DataDeLancamento"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Historico
		{
			get
			{
				return this._Historico;
			}
			set
			{
				if ((this._Historico != value))
				{
					this._Historico = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("Historico"));
				}
			}
		}
		
		/// <summary>
		/// DbType smallint makes LINQ to SQL store this bool in a smallint column, converting
		/// between the two types on read and write.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
		public bool ContemProventos
		{
			get
			{
				return this._ContemProventos;
			}
			set
			{
				if ((this._ContemProventos != value))
				{
					this._ContemProventos = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("ContemProventos"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ValorTotalLiquido
		{
			get
			{
				return this._ValorTotalLiquido;
			}
			set
			{
				// Decimal equality ignores scale, so replacing 10.5m with 10.50m keeps the old
				// field value and raises nothing.
				if ((this._ValorTotalLiquido != value))
				{
					this._ValorTotalLiquido = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("ValorTotalLiquido"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string MatriculaCEI
		{
			get
			{
				return this._MatriculaCEI;
			}
			set
			{
				if ((this._MatriculaCEI != value))
				{
					this._MatriculaCEI = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("MatriculaCEI"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<int> IdFuncionario
		{
			get
			{
				return this._IdFuncionario;
			}
			set
			{
				// Lifted comparison on Nullable<int> treats null against null as equal. Null
				// against 0, or 0 against null, counts as a change.
				if ((this._IdFuncionario != value))
				{
					this._IdFuncionario = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("IdFuncionario"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Categoria
		{
			get
			{
				return this._Categoria;
			}
			set
			{
				if ((this._Categoria != value))
				{
					this._Categoria = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("Categoria"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<int> IdImovelRural
		{
			get
			{
				return this._IdImovelRural;
			}
			set
			{
				if ((this._IdImovelRural != value))
				{
					this._IdImovelRural = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("IdImovelRural"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
		public bool IsConferida
		{
			get
			{
				return this._IsConferida;
			}
			set
			{
				if ((this._IsConferida != value))
				{
					this._IsConferida = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("IsConferida"));
				}
			}
		}
	}
}
