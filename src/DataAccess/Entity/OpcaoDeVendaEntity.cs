/*
 * Maps one row of the OpcaoDeVenda table through LINQ to SQL attributes, holding integer Id
 * columns, decimal amounts and dates. Each setter writes its backing field and calls the inherited
 * SendPropertyChanged with the FieldNames entry for that column, but only when the new value
 * differs from the stored one. Id and TimeStamp override base members, so the shared base type
 * sees this entity's key and row version in the same way as for other entities.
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
	/// No Column attribute here sets a Name, so each column takes the name of its property.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="OpcaoDeVenda")]
	public class OpcaoDeVendaEntity : Domain.entity.BasicEntity
	{
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _Id;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;

		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _IdProduto;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _IdVendedor;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _IdComprador;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _IdAnoAgricola;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.DateTime _DataDaOpcao;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _Quantidade;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _Preco;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _TaxaDeDescontos;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Nullable<System.DateTime> _DataDoExercicio;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Nullable<System.DateTime> _DataDoCancelamento;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _IdUnidadeDeNegocio;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _IdMoeda;

    /// <summary>
    /// The database generates this key on insert. A value set before the insert is not sent, and
    /// the generated value is written back through this setter after submit.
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
                    this.SendPropertyChanged(FieldNames.Id);
				}
			}
		}
		
		/// <summary>
		/// LINQ to SQL uses this row version for optimistic concurrency. An update or delete whose
		/// stored version no longer matches the database fails with a change conflict instead of
		/// overwriting the row.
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
				// Arrays are compared by reference, so identical bytes in a fresh array still
				// trigger the notification.
				if ((global::System.Object.Equals(this._TimeStamp, value) == false))
				{
					this._TimeStamp = value;
					this.SendPropertyChanged(FieldNames.TimeStamp);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdProduto
		{
			get
			{
				return this._IdProduto;
			}
			set
			{
				if ((this._IdProduto != value))
				{
					this._IdProduto = value;
                    this.SendPropertyChanged(FieldNames.IdProduto);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdVendedor
		{
			get
			{
				return this._IdVendedor;
			}
			set
			{
				if ((this._IdVendedor != value))
				{
					this._IdVendedor = value;
                    this.SendPropertyChanged(FieldNames.IdVendedor);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdComprador
		{
			get
			{
				return this._IdComprador;
			}
			set
			{
				if ((this._IdComprador != value))
				{
					this._IdComprador = value;
                    this.SendPropertyChanged(FieldNames.IdComprador);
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
                    this.SendPropertyChanged(FieldNames.IdAnoAgricola);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.DateTime DataDaOpcao
		{
			get
			{
				return this._DataDaOpcao;
			}
			set
			{
				// DateTime != ignores Kind and compares ticks. Re-assigning the same instant with
				// a different Kind leaves the field as it is and raises nothing.
				if ((this._DataDaOpcao != value))
				{
					this._DataDaOpcao = value;
                    this.SendPropertyChanged(FieldNames.DataDaOpcao);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal Quantidade
		{
			get
			{
				return this._Quantidade;
			}
			set
			{
				// Quantidade carries no DbType, unlike Preco, so its precision is whatever the
				// database column defines.
				if ((this._Quantidade != value))
				{
					this._Quantidade = value;
                    this.SendPropertyChanged(FieldNames.Quantidade);
				}
			}
		}
		
    /// <summary>
    /// Declared as decimal(17,6), this column holds up to 11 digits before the decimal point and 6
    /// after it.
    /// </summary>
    [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="decimal(17,6)")]
		public decimal Preco
		{
			get
			{
				return this._Preco;
			}
			set
			{
				// Decimal comparison ignores trailing zeros. Setting 5.50m over 5.5m is not a
				// change, and the stored scale stays as it was.
				if ((this._Preco != value))
				{
					this._Preco = value;
                    this.SendPropertyChanged(FieldNames.Preco);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal TaxaDeDescontos
		{
			get
			{
				return this._TaxaDeDescontos;
			}
			set
			{
				if ((this._TaxaDeDescontos != value))
				{
					this._TaxaDeDescontos = value;
                    this.SendPropertyChanged(FieldNames.TaxaDeDescontos);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<System.DateTime> DataDoExercicio
		{
			get
			{
				return this._DataDoExercicio;
			}
			set
			{
				// This is a lifted comparison on DateTime?. Null to null is skipped, but setting a
				// date over null, or clearing it back to null, notifies.
				if ((this._DataDoExercicio != value))
				{
					this._DataDoExercicio = value;
					this.SendPropertyChanged(FieldNames.DataDoExercicio);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<System.DateTime> DataDoCancelamento
		{
			get
			{
				return this._DataDoCancelamento;
			}
			set
			{
				if ((this._DataDoCancelamento != value))
				{
					this._DataDoCancelamento = value;
					this.SendPropertyChanged(FieldNames.DataDoCancelamento);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdUnidadeDeNegocio
		{
			get
			{
				return this._IdUnidadeDeNegocio;
			}
			set
			{
				// Zero is an ordinary value here. The field starts at 0, so assigning 0 to a new
				// instance raises no notification.
				if ((this._IdUnidadeDeNegocio != value))
				{
					this._IdUnidadeDeNegocio = value;
                    this.SendPropertyChanged(FieldNames.IdUnidadeDeNegocio);
				}
			}
		}
		
    [global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdMoeda
		{
			get
			{
				return this._IdMoeda;
			}
			set
			{
				// The check and the notification run only through this setter. Writing _IdMoeda
				// directly would change the value without any notification.
				if ((this._IdMoeda != value))
				{
					this._IdMoeda = value;
                    this.SendPropertyChanged(FieldNames.IdMoeda);
				}
			}
		}
	}
}
