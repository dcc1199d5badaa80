/*
 * Maps rows of the CompromissoDeFolhaDePagamento table to LINQ to SQL objects whose setters call
 * the inherited SendPropertyChanged only on a real change. BOChanged has the shape of a
 * PropertyChangedEventHandler. It can therefore be subscribed to another object's PropertyChanged
 * event to keep this row's IdFolha in step with that object's IdFolha.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;
using Domain.entity;
using System.ComponentModel;

namespace DataAccess.Entity
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="CompromissoDeFolhaDePagamento")]
	public class CompromissoDeFolhaDePagamentoEntity : BasicEntity 
	{
		
		private int _Id;
		
		private byte[] _TimeStamp;
		
		private int _IdFolha;
		
		private int _IdContaContabil;
		
		private int _IdFornecedor;
		
		private Nullable<int> _IdContaAPagar;
		
		private Nullable<System.DateTime> _Vencimento;
		
		private decimal _Valor;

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
					this.SendPropertyChanged("Id");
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
				if ((object.Equals(this._TimeStamp, value) == false))
				{
					this._TimeStamp = value;
					this.SendPropertyChanged("TimeStamp");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int IdFolha
		{
			get
			{
				return this._IdFolha;
			}
			set
			{
				if ((this._IdFolha != value))
				{
					this._IdFolha = value;
					this.SendPropertyChanged("IdFolha");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int IdContaContabil
		{
			get
			{
				return this._IdContaContabil;
			}
			set
			{
				if ((this._IdContaContabil != value))
				{
					this._IdContaContabil = value;
					this.SendPropertyChanged("IdContaContabil");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int IdFornecedor
		{
			get
			{
				return this._IdFornecedor;
			}
			set
			{
				if ((this._IdFornecedor != value))
				{
					this._IdFornecedor = value;
					this.SendPropertyChanged("IdFornecedor");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public Nullable<int> IdContaAPagar
		{
			get
			{
				return this._IdContaAPagar;
			}
			set
			{
				// The lifted Nullable<int> comparison treats null to null as no change, while null
				// to 0 is a change and sends a notification.
				if ((this._IdContaAPagar != value))
				{
					this._IdContaAPagar = value;
					this.SendPropertyChanged("IdContaAPagar");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public Nullable<System.DateTime> Vencimento
		{
			get
			{
				return this._Vencimento;
			}
			set
			{
				if ((this._Vencimento != value))
				{
					this._Vencimento = value;
					this.SendPropertyChanged("Vencimento");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public decimal Valor
		{
			get
			{
				return this._Valor;
			}
			set
			{
				if ((this._Valor != value))
				{
					this._Valor = value;
					this.SendPropertyChanged("Valor");
				}
			}
		}

		/// <summary>
		/// Only a notification named "IdFolha" is acted on. The sender's value is read by
		/// reflection, so any sender type with a readable IdFolha property works without a shared
		/// interface.
		/// </summary>
		public void BOChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IdFolha")
				try
				{
					// If sender is null, lacks an IdFolha property (GetProperty then returns null)
					// or holds a value that does not unbox to int, the exception is caught and
					// IdFolha stays as it was. Assigning through the property means an equal value
					// sends no notification.
					IdFolha = (int)sender.GetType().GetProperty("IdFolha").GetValue(sender, null);
				}
				catch { }
        }
	}
}
