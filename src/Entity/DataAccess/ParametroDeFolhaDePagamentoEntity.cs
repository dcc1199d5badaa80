/*
 * Maps a row of the ParametroDeFolhaDePagamento table for LINQ to SQL: a generated key, a
 * row-version timestamp, an account id, a supplier id and a grouping flag stored as smallint.
 * Every setter stores the value and calls SendPropertyChanged with the matching Propriedades
 * member only when the new value differs from the field, so assigning the same value twice raises
 * at most one notification.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Domain.sistema;
using Sistema.Properties;
using Domain.helper;
using Domain.entity;

namespace DataAccess.Entity
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="ParametroDeFolhaDePagamento")]
	public class ParametroDeFolhaDePagamentoEntity : global::Domain.entity.BasicEntity
	{
		private int _Id;
		
		private byte[] _TimeStamp;
		
		private int _IdContaContabil;
		
		private int _IdFornecedor;
		
		private bool _IsAgruparPorCEI;
		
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
					this.SendPropertyChanged(Propriedades.Id);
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
				if ((this._TimeStamp != value))
				{
					this._TimeStamp = value;
					this.SendPropertyChanged(Propriedades.TimeStamp);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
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
					this.SendPropertyChanged(Propriedades.IdContaContabil);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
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
					this.SendPropertyChanged(Propriedades.IdFornecedor);
				}
			}
		}
		
		/// <summary>
		/// The flag starts false. Setting false on a new instance raises nothing, while changing
		/// false to true stores the value and notifies once.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
		public bool IsAgruparPorCEI
		{
			get
			{
				return this._IsAgruparPorCEI;
			}
			set
			{
				if ((this._IsAgruparPorCEI != value))
				{
					this._IsAgruparPorCEI = value;
					this.SendPropertyChanged(Propriedades.IsAgruparPorCEI);
				}
			}
		}
	}
}
