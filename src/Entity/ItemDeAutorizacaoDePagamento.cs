/*
 * Maps the ItemDeAutorizacaoDePagamento table for LINQ to SQL. Each row links a payable account id
 * to an authorization id and records the amount authorized. Setters write their field and call
 * SendPropertyChanged only when the value actually changes. BOChanged can be attached as a
 * property-change handler so this item copies IdAutorizacao from the object that raised the event.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
    [Table(Name="ItemDeAutorizacaoDePagamento")]
    public class ItemDeAutorizacaoDePagamentoEntity : Domain.entity.BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idContaAPagar;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idAutorizacao;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorAutorizado;

        /// <summary>
        /// The key is produced by the database when the row is inserted.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
		public override int Id {

            get { return this.id; }

            set 
            {
				if ((this.id != value)) 
                {
					this.id = value;
					this.SendPropertyChanged("Id");
				}
			}
		}

        [Column(IsVersion = true)]
		public override byte[] TimeStamp {

            get { return this.timeStamp; }
			
            set 
            {
				// This compares array references, not byte contents.
				if ((Object.Equals(this.timeStamp, value) == false)) 
                {
					this.timeStamp = value;
					this.SendPropertyChanged("TimeStamp");
				}
			}
		}

        [Column]
		public int IdContaAPagar {
			
            get { return this.idContaAPagar; }
			
            set 
            {
				if ((this.idContaAPagar != value)) 
                {
					this.idContaAPagar = value;
					this.SendPropertyChanged("IdContaAPagar");
				}
			}
        
		}

        [Column]
		public int IdAutorizacao {

            get { return this.idAutorizacao; }
			
            set 
            {
				if ((this.idAutorizacao != value)) 
                {
					this.idAutorizacao = value;
					this.SendPropertyChanged("IdAutorizacao");
				}
			}
        
		}

        [Column]
		public decimal ValorAutorizado {

            get { return this.valorAutorizado; }
			
            set 
            {
				// Decimal comparison ignores scale, so 10.0m and 10.00m are equal.
				if ((Decimal.Equals(this.valorAutorizado, value) == false)) 
                {
					this.valorAutorizado = value;
					this.SendPropertyChanged("ValorAutorizado");
				}
			}
        
		}

        /// <summary>
        /// Matches the PropertyChangedEventHandler signature. The sender is read through
        /// reflection, so it only needs a property named IdAutorizacao that holds an int.
        /// </summary>
        public void BOChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The comparison is ordinal and case-sensitive, and events for any other property name
            // are ignored.
            if(e.PropertyName == "IdAutorizacao")
            {
                try
                {
                    // If the sender reports 7, IdAutorizacao becomes 7, and the setter calls
                    // SendPropertyChanged only if 7 differs from the current value. A missing
                    // property or a null or non-int value throws, the empty catch swallows it, and
                    // the current value stays.
                    IdAutorizacao = (int)sender.GetType().GetProperty("IdAutorizacao").GetValue(sender, null);
                }
                catch { }
            }
        }
    }
}
