/*
 * Maps rows of the DescontoEmFolhaDePagamento table to LINQ to SQL objects whose setters call the
 * inherited SendPropertyChanged only on a real change. BOChanged can be subscribed as a
 * PropertyChangedEventHandler on another object so that the object's IdFolha changes are copied
 * here.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;
using Domain.entity;
using System.ComponentModel;

namespace DataAccess.Entity
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="DescontoEmFolhaDePagamento")]
	public class DescontoEmFolhaDePagamentoEntity : BasicEntity 
	{
		
		private int _Id;
		
		private byte[] _TimeStamp;
		
		private int _IdFolha;
		
		private int _IdEvento;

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
		public int IdEvento
		{
			get
			{
				return this._IdEvento;
			}
			set
			{
				if ((this._IdEvento != value))
				{
					this._IdEvento = value;
					this.SendPropertyChanged("IdEvento");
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
				// decimal != compares numeric value, so 10.0 over a stored 10.00 sends nothing.
				if ((this._Valor != value))
				{
					this._Valor = value;
					this.SendPropertyChanged("Valor");
				}
			}
		}
		
		public void BOChanged(object sender, PropertyChangedEventArgs e)
		{
			// Other property names are ignored. For "IdFolha" the sender's value is read by
			// reflection. Any failure, such as a null sender, a missing property or a value that
			// is not int, is swallowed and leaves IdFolha unchanged.
			if (e.PropertyName == "IdFolha")
				try
				{
					IdFolha = (int)sender.GetType().GetProperty("IdFolha").GetValue(sender, null);
				}
				catch{}
		}
	}
}
