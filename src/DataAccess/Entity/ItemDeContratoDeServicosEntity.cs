/*
 * Maps rows of the ItemDeContratoDeServicos table for LINQ to SQL, with one debugger-hidden
 * backing field per mapped property. Each setter stores the value and passes its name to the
 * inherited OnPropertyChanged, but only when it differs from the current one. Besides the
 * generated key and the version column, the class holds int ids, two strings, two decimals, the
 * int DiaDeVencimento and one optional date.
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
	[global::System.Data.Linq.Mapping.TableAttribute(Name="ItemDeContratoDeServicos")]
	public class ItemDeContratoDeServicosEntity : BasicEntity
	{
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _Id;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdContrato;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdServico;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _DescricaoParaNF;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _FormaDeRemuneracao;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _ValorTotal;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _DiaDeVencimento;
		
		/// <summary>
		/// This is the only nullable value-type field in the class. The other ints and decimals
		/// hold 0 when never set, while this one can stay null.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<System.DateTime> _VencimentoPrimeiraFatura;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _Comissao;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdSacado;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdContaDeReceita;
		
		/// <summary>
		/// The key is database-generated, so a new item keeps Id at 0 until the database assigns it
		/// and LINQ to SQL copies it back.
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
		/// This is the version column for optimistic concurrency: an update whose stored TimeStamp
		/// no longer matches the row fails with a change conflict instead of overwriting newer
		/// data.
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
				if ((this._TimeStamp != value))
				{
					this._TimeStamp = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("TimeStamp"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdContrato
		{
			get
			{
				return this._IdContrato;
			}
			set
			{
				if ((this._IdContrato != value))
				{
					this._IdContrato = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("IdContrato"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdServico
		{
			get
			{
				return this._IdServico;
			}
			set
			{
				if ((this._IdServico != value))
				{
					this._IdServico = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("IdServico"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string DescricaoParaNF
		{
			get
			{
				return this._DescricaoParaNF;
			}
			set
			{
				// String inequality compares contents, so an equal but separate string raises
				// nothing, while null and an empty string count as different.
				if ((this._DescricaoParaNF != value))
				{
					this._DescricaoParaNF = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("DescricaoParaNF"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string FormaDeRemuneracao
		{
			get
			{
				return this._FormaDeRemuneracao;
			}
			set
			{
				if ((this._FormaDeRemuneracao != value))
				{
					this._FormaDeRemuneracao = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("FormaDeRemuneracao"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ValorTotal
		{
			get
			{
				return this._ValorTotal;
			}
			set
			{
				if ((this._ValorTotal != value))
				{
					this._ValorTotal = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("ValorTotal"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int DiaDeVencimento
		{
			get
			{
				return this._DiaDeVencimento;
			}
			set
			{
				if ((this._DiaDeVencimento != value))
				{
					this._DiaDeVencimento = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("DiaDeVencimento"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<System.DateTime> VencimentoPrimeiraFatura
		{
			get
			{
				return this._VencimentoPrimeiraFatura;
			}
			set
			{
				// For a nullable date, two nulls are equal and a null against any date differs.
				// Two dates compare by ticks.
				if ((this._VencimentoPrimeiraFatura != value))
				{
					this._VencimentoPrimeiraFatura = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("VencimentoPrimeiraFatura"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal Comissao
		{
			get
			{
				return this._Comissao;
			}
			set
			{
				// Decimal equality ignores trailing zeros, so 5m and 5.00m count as the same
				// commission here.
				if ((this._Comissao != value))
				{
					this._Comissao = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("Comissao"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdSacado
		{
			get
			{
				return this._IdSacado;
			}
			set
			{
				if ((this._IdSacado != value))
				{
					this._IdSacado = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("IdSacado"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdContaDeReceita
		{
			get
			{
				return this._IdContaDeReceita;
			}
			set
			{
				if ((this._IdContaDeReceita != value))
				{
					this._IdContaDeReceita = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("IdContaDeReceita"));
				}
			}
		}
	}
}
