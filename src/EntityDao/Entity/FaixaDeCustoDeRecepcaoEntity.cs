/*
 * Maps rows of the FaixaDeCustoDeRecepcao table to LINQ to SQL objects with a database-generated
 * key, a row version, an int column and two decimal columns. Each setter calls the inherited
 * SendPropertyChanged only when the value actually changes.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="FaixaDeCustoDeRecepcao")]
	public class FaixaDeCustoDeRecepcaoEntity : BasicEntity
	{
		
		private int _Id;
		
		private byte[] _TimeStamp;
		
		private int _IdTabela;
		
		private decimal _Umidade;
		
		private decimal _CustoPorTonelada;

		/// <summary>
		/// The database assigns the key on insert, and LINQ to SQL reads it back here. Before that
		/// a new instance holds zero.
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
				// object.Equals on arrays compares references, so a new array with identical bytes
				// still counts as a change.
				if ((object.Equals(this._TimeStamp, value) == false))
				{
					this._TimeStamp = value;
					this.SendPropertyChanged("TimeStamp");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int IdTabela
		{
			get
			{
				return this._IdTabela;
			}
			set
			{
				if ((this._IdTabela != value))
				{
					this._IdTabela = value;
					this.SendPropertyChanged("IdTabela");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public decimal Umidade
		{
			get
			{
				return this._Umidade;
			}
			set
			{
				// decimal != compares numeric value, so 14.0 over a stored 14.00 is no change and
				// sends nothing.
				if ((this._Umidade != value))
				{
					this._Umidade = value;
					this.SendPropertyChanged("Umidade");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public decimal CustoPorTonelada
		{
			get
			{
				return this._CustoPorTonelada;
			}
			set
			{
				if ((this._CustoPorTonelada != value))
				{
					this._CustoPorTonelada = value;
					this.SendPropertyChanged("CustoPorTonelada");
				}
			}
		}
	}
}
