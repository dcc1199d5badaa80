/*
 * Maps a row of PermissaoDeLocalDeArmazenagem as a LINQ to SQL entity that joins a
 * storage-location id to a user id, with a database-generated key and a row-version timestamp.
 * Each setter stores the value and notifies through SendPropertyChanged only when the value
 * differs.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Domain.sistema;
using Sistema.Properties;
using Domain.helper;
using Domain.entity;

namespace DataAccess.Entity
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="PermissaoDeLocalDeArmazenagem")]
	public class PermissaoDeLocalDeArmazenagemEntity : global::Domain.entity.BasicEntity
	{
		
		private int _Id;
		
		private byte[] _TimeStamp;
		
		private int _IdLocalDeArmazenagem;
		
		private int _IdUsuario;
		
		/// <summary>
		/// The key is 0 on a new instance until SubmitChanges inserts the row and LINQ to SQL
		/// writes the generated value back through this setter.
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
		public int IdLocalDeArmazenagem
		{
			get
			{
				return this._IdLocalDeArmazenagem;
			}
			set
			{
				if ((this._IdLocalDeArmazenagem != value))
				{
					this._IdLocalDeArmazenagem = value;
					this.SendPropertyChanged(Propriedades.IdLocalDeArmazenagem);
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
