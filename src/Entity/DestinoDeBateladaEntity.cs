/*
 * Maps the DestinoDeBatelada table through LINQ to SQL and carries a handler, BOChanged. When
 * another object reports a change to its own IdBatelada, the handler copies that value here.
 * Setters store a value and call the inherited SendPropertyChanged only on an actual change, so
 * the copy in BOChanged reports nothing when the value is already equal. The handler has the
 * PropertyChangedEventHandler signature, so it can be attached to the PropertyChanged event of any
 * object that raises it.
 */
namespace DataAccess.Entity {
    using System.Data.Linq.Mapping;
    using System.Diagnostics;
    using Domain.entity;


    [Table(Name="DestinoDeBatelada")]
    public class DestinoDeBateladaEntity : BasicEntity {
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdBatelada;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdItemDePedido;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _Quantidade;

        [Column(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id {
            get {
                return this._Id;
            }
            set {
                if ((this._Id != value)) {
                    this._Id = value;
                    this.SendPropertyChanged(this.PropertyNames.Id);
                }
            }
        }

        [Column(IsVersion=true)]
        public override byte[] TimeStamp {
            get {
                return this._TimeStamp;
            }
            set {
                if ((object.Equals(this._TimeStamp, value) == false)) {
                    this._TimeStamp = value;
                    this.SendPropertyChanged(this.PropertyNames.TimeStamp);
                }
            }
        }
        
        [Column()]
        public int IdBatelada {
            get {
                return this._IdBatelada;
            }
            set {
                if ((this._IdBatelada != value)) {
                    this._IdBatelada = value;
                    this.SendPropertyChanged(this.PropertyNames.IdBatelada);
                }
            }
        }
        
        [Column()]
        public int IdItemDePedido {
            get {
                return this._IdItemDePedido;
            }
            set {
                if ((this._IdItemDePedido != value)) {
                    this._IdItemDePedido = value;
                    this.SendPropertyChanged(this.PropertyNames.IdItemDePedido);
                }
            }
        }
        
        [Column()]
        public decimal Quantidade {
            get {
                return this._Quantidade;
            }
            set {
                if ((this._Quantidade != value)) {
                    this._Quantidade = value;
                    this.SendPropertyChanged(this.PropertyNames.Quantidade);
                }
            }
        }

        /// <summary>
        /// The event's property name is matched ordinally. Any other name, including a null or
        /// empty one, returns at once without reading the sender.
        /// </summary>
        public void BOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if ((e.PropertyName != "IdBatelada")) {
                return;
            }
            try {
                // Reflection reads the sender's public IdBatelada. A null sender, a missing
                // property, a null value or a value that is not a boxed int throws, and the empty
                // catch then leaves this entity's IdBatelada unchanged. For example, a sender
                // whose IdBatelada has become 42 sets 42 here, and that in turn is reported if it
                // differs.
                this.IdBatelada = ((int)(sender.GetType().GetProperty("IdBatelada").GetValue(sender, null)));
            }
            catch {
            }
        }
    }
}
