/*
 * Maps rows of the Beneficiamento table to LINQ to SQL objects. Each column is a property whose
 * setter stores the new value. The setter calls the inherited SendPropertyChanged only when the
 * new value differs from the stored one. Id and TimeStamp override BasicEntity members, and the
 * other columns take their names from their properties.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="Beneficiamento")]
	public class BeneficiamentoEntity : BasicEntity
	{
		
		private int _Id;
		
		private byte[] _TimeStamp;
		
		private System.DateTime _Data;
		
		private int _IdMateriaPrima;
		
		private int _IdLocalDeArmazenagemDaMateriaPrima;
		
		private string _NumeroDoLoteDeMateriaPrima;
		
		private decimal _QuantidadeDeMateriaPrima;

		/// <summary>
		/// IsDbGenerated means the database assigns the key on insert, and LINQ to SQL reads it
		/// back into this property afterwards. Until then a new instance holds the int default of
		/// zero.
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
		
		/// <summary>
		/// IsVersion marks the row-version column that LINQ to SQL compares in update and delete
		/// statements to detect concurrent changes.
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
				// object.Equals on two arrays compares references, so assigning a different array
				// with the same bytes still counts as a change.
				if ((object.Equals(this._TimeStamp, value) == false))
				{
					this._TimeStamp = value;
					this.SendPropertyChanged("TimeStamp");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public System.DateTime Data
		{
			get
			{
				return this._Data;
			}
			set
			{
				if ((this._Data != value))
				{
					this._Data = value;
					this.SendPropertyChanged("Data");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int IdMateriaPrima
		{
			get
			{
				return this._IdMateriaPrima;
			}
			set
			{
				if ((this._IdMateriaPrima != value))
				{
					this._IdMateriaPrima = value;
					this.SendPropertyChanged("IdMateriaPrima");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int IdLocalDeArmazenagemDaMateriaPrima
		{
			get
			{
				return this._IdLocalDeArmazenagemDaMateriaPrima;
			}
			set
			{
				if ((this._IdLocalDeArmazenagemDaMateriaPrima != value))
				{
					this._IdLocalDeArmazenagemDaMateriaPrima = value;
					this.SendPropertyChanged("IdLocalDeArmazenagemDaMateriaPrima");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string NumeroDoLoteDeMateriaPrima
		{
			get
			{
				return this._NumeroDoLoteDeMateriaPrima;
			}
			set
			{
				if ((this._NumeroDoLoteDeMateriaPrima != value))
				{
					this._NumeroDoLoteDeMateriaPrima = value;
					this.SendPropertyChanged("NumeroDoLoteDeMateriaPrima");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public decimal QuantidadeDeMateriaPrima
		{
			get
			{
				return this._QuantidadeDeMateriaPrima;
			}
			set
			{
				// decimal != compares numeric value, so setting 5.00 over a stored 5.0 is no
				// change and sends nothing.
				if ((this._QuantidadeDeMateriaPrima != value))
				{
					this._QuantidadeDeMateriaPrima = value;
					this.SendPropertyChanged("QuantidadeDeMateriaPrima");
				}
			}
		}
	}
}
