/*
 * Maps rows of ItemDeRequisicaoDeMaterial for LINQ to SQL, each hidden field backing one mapped
 * property whose setter stores and notifies only when the value changes. A row carries int ids,
 * the decimals Quantidade and LeituraHorimetro, several strings and two optional ids,
 * IdItemDeImobilizado and IdContaDebito. BOChanged can be subscribed to another object's change
 * notifications. Whenever that object reports IdRequisicaoDeMaterial, BOChanged copies the
 * object's current IdRequisicaoDeMaterial into this item.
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
	[global::System.Data.Linq.Mapping.TableAttribute(Name="ItemDeRequisicaoDeMaterial")]
	public class ItemDeRequisicaoDeMaterialEntity : BasicEntity
	{
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _Id;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdRequisicaoDeMaterial;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdItemDeEstoque;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdUnidadeDeMedida;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _Quantidade;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Destino;
		
		/// <summary>
		/// Being nullable, this id can be absent and maps to a NULL column value. The plain ints
		/// always hold a number, 0 by default.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdItemDeImobilizado;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _LeituraHorimetro;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Especialidade;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdContaDebito;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _NumeroDoLote;
		
		/// <summary>
		/// LINQ to SQL leaves this database-generated key out of the INSERT and fills it in from
		/// the database afterwards.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
		public override byte[] TimeStamp
		{
			get
			{
				return this._TimeStamp;
			}
			set
			{
				// Array inequality checks identity only, so a refreshed version array read from
				// the database always counts as a change, even when its bytes match.
				if ((this._TimeStamp != value))
				{
					this._TimeStamp = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("TimeStamp"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdRequisicaoDeMaterial
		{
			get
			{
				return this._IdRequisicaoDeMaterial;
			}
			set
			{
				if ((this._IdRequisicaoDeMaterial != value))
				{
					this._IdRequisicaoDeMaterial = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("IdRequisicaoDeMaterial"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdItemDeEstoque
		{
			get
			{
				return this._IdItemDeEstoque;
			}
			set
			{
				if ((this._IdItemDeEstoque != value))
				{
					this._IdItemDeEstoque = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("IdItemDeEstoque"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdUnidadeDeMedida
		{
			get
			{
				return this._IdUnidadeDeMedida;
			}
			set
			{
				if ((this._IdUnidadeDeMedida != value))
				{
					this._IdUnidadeDeMedida = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("IdUnidadeDeMedida"));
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
				// Decimal comparison is by value, so 2.5m replacing 2.50m is no change. The setter
				// checks only equality and accepts any quantity, including zero or negative ones.
				if ((this._Quantidade != value))
				{
					this._Quantidade = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("Quantidade"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Destino
		{
			get
			{
				return this._Destino;
			}
			set
			{
				if ((this._Destino != value))
				{
					this._Destino = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("Destino"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<int> IdItemDeImobilizado
		{
			get
			{
				return this._IdItemDeImobilizado;
			}
			set
			{
				if ((this._IdItemDeImobilizado != value))
				{
					this._IdItemDeImobilizado = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("IdItemDeImobilizado"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal LeituraHorimetro
		{
			get
			{
				return this._LeituraHorimetro;
			}
			set
			{
				if ((this._LeituraHorimetro != value))
				{
					this._LeituraHorimetro = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("LeituraHorimetro"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Especialidade
		{
			get
			{
				return this._Especialidade;
			}
			set
			{
				if ((this._Especialidade != value))
				{
					this._Especialidade = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("Especialidade"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<int> IdContaDebito
		{
			get
			{
				return this._IdContaDebito;
			}
			set
			{
				if ((this._IdContaDebito != value))
				{
					this._IdContaDebito = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("IdContaDebito"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string NumeroDoLote
		{
			get
			{
				return this._NumeroDoLote;
			}
			set
			{
				if ((this._NumeroDoLote != value))
				{
					this._NumeroDoLote = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("NumeroDoLote"));
				}
			}
		}
		
		/// <summary>
		/// Matches the PropertyChangedEventHandler delegate so it can be added to another object's
		/// PropertyChanged event. Only notifications named IdRequisicaoDeMaterial have any effect.
		/// </summary>
		public void BOChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName is "IdRequisicaoDeMaterial")
			{
				try
				{
					// Reflection reads the sender's current value. A sender holding 7 sets this
					// item to 7, and when that differs from the old value this item raises its own
					// notification. A null sender, a missing property, or a null or non-int value
					// throws inside the try, and the empty catch discards it, keeping the old
					// value.
					this.IdRequisicaoDeMaterial = (int) sender.GetType().GetProperty("IdRequisicaoDeMaterial").GetValue(sender, null);
				}
				catch
				{
				}
			}
		}
	}
}
