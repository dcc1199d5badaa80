/*
 * Maps rows of ItemDeFolhaDePagamento for LINQ to SQL: an IdFolha, an IdContaContabil, a Natureza
 * string and a decimal Valor, besides the key and version. Setters store a value and notify only
 * on change. BOChanged lets an instance follow another object's change notifications and copy that
 * object's IdFolha into its own.
 */
using System.Diagnostics;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;
using Domain.entity;
using Constants.Enum;


namespace DataAccess.Entity
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="ItemDeFolhaDePagamento")]
	public class ItemDeFolhaDePagamentoEntity : BasicEntity
	{
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _Id;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdFolha;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdContaContabil;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Natureza;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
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
				if ((this._TimeStamp != value))
				{
					this._TimeStamp = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("TimeStamp"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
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
					this.OnPropertyChanged(new PropertyChangedEventArgs("IdFolha"));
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
					this.OnPropertyChanged(new PropertyChangedEventArgs("IdContaContabil"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Natureza
		{
			get
			{
				return this._Natureza;
			}
			set
			{
				if ((this._Natureza != value))
				{
					this._Natureza = value;
					this.OnPropertyChanged(new PropertyChangedEventArgs("Natureza"));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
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
					this.OnPropertyChanged(new PropertyChangedEventArgs("Valor"));
				}
			}
		}
		
		/// <summary>
		/// Matches the PropertyChangedEventHandler signature, so it can be added to another
		/// object's PropertyChanged event. Notifications for any other property name are ignored.
		/// </summary>
		public void BOChanged(object sender, PropertyChangedEventArgs e)
		{
			// The constant pattern is an ordinal, case-sensitive string match, so only the exact
			// name IdFolha triggers the copy.
			if (e.PropertyName is "IdFolha")
			{
				try
				{
					// The value is read from the sender by reflection when the event fires, not
					// taken from the event args. If the sender's IdFolha is now 42, this item's
					// becomes 42 and raises its own notification if it differed. A null sender, a
					// missing property, or a null or non-int value throws here, and the empty
					// catch leaves the value unchanged.
					this.IdFolha = (int) sender.GetType().GetProperty("IdFolha").GetValue(sender, null);
				}
				catch
				{
				}
			}
		}
	}
}
