/*
 * Maps a row of PermissaoDeContaCorrente that links an account id to a user id, using the same
 * compare-then-notify setters as the sibling entities. It adds a handler that copies another
 * object's Id into IdContaCorrente whenever that object reports an Id change.
 */
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;
using Domain.sistema;
using Sistema.Properties;
using Domain.helper;
using Domain.entity;

namespace DataAccess.Entity
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="PermissaoDeContaCorrente")]
	public class PermissaoDeContaCorrenteEntity : global::Domain.entity.BasicEntity
	{
		
		private int _Id;
		
		private byte[] _TimeStamp;
		
		private int _IdContaCorrente;
		
		private int _IdUsuario;
		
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
		public int IdContaCorrente
		{
			get
			{
				return this._IdContaCorrente;
			}
			set
			{
				if ((this._IdContaCorrente != value))
				{
					this._IdContaCorrente = value;
					this.SendPropertyChanged(Propriedades.IdContaCorrente);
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
		
		/// <summary>
		/// The signature matches PropertyChangedEventHandler, so this can be subscribed to another
		/// object's PropertyChanged event. When that object reports "Id", the handler reads the
		/// sender's Id by reflection and assigns it; for example, a sender Id going from 0 to 42
		/// sets IdContaCorrente to 42 and raises this entity's own notification.
		/// </summary>
		public void ContaCorrenteBOChanged(object sender, PropertyChangedEventArgs e)
		{
			// Any exception is caught and ignored, leaving IdContaCorrente unchanged. Examples are
			// a null sender, a sender without a public Id property, or an Id that is not a boxed
			// int.
			try
			{
				if (e.PropertyName == "Id")
				{
					this.IdContaCorrente = (int) sender.GetType().GetProperty("Id").GetValue(sender, null);
				}
			}
			catch
			{
			}
		}
	}
}
