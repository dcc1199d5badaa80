/*
 * Maps a row of PermissaoPasta that links a folder id to a user id for LINQ to SQL. Unlike the
 * sibling entities, it keeps no fields for Id and TimeStamp and passes both straight to the base
 * class accessors.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Domain.sistema;
using Sistema.Properties;
using Domain.helper;
using Domain.entity;

namespace DataAccess.Entity
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="PermissaoPasta")]
	public class PermissaoPastaEntity : global::Domain.entity.BasicEntity
	{
		
		private int _IdPasta;
		
		private int _IdUsuario;
		
		/// <summary>
		/// Whatever BasicEntity does on get and set applies here unchanged; the attribute still
		/// marks Id as the generated primary key.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
		public override int Id
		{
			get
			{
                return base.Id;
			}
			set { base.Id = value; }
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
		public override byte[] TimeStamp
		{
			get
			{
                return base.TimeStamp;
			}
			set { base.TimeStamp = value; }
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdPasta
		{
			get
			{
				return this._IdPasta;
			}
			set
			{
				if ((this._IdPasta != value))
				{
					this._IdPasta = value;
					this.SendPropertyChanged(Propriedades.IdPasta);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdUsuario
		{
			get
			{
				return this._IdUsuario;
			}
			set
			{
				if ((this._IdUsuario != value))
				{
					this._IdUsuario = value;
					this.SendPropertyChanged(Propriedades.IdUsuario);
				}
			}
		}
	}
}
