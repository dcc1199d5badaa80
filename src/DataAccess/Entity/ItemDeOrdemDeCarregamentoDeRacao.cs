/*
 * Maps a row of the ItemDeOrdemDeCarregamentoDeRacao table for LINQ to SQL as a BasicEntity with a
 * generated key, a row version, two required ids, a decimal quantity, two nullable numbers and a
 * string. Each setter writes its backing field and raises OnPropertyChanged only on a real change,
 * so repeated identical assignments are silent. BOChanged can be attached to another object's
 * PropertyChanged event; when that object reports IdOrdem, the handler reads IdOrdem from it by
 * reflection and copies it into this entity's IdOrdem.
 */
namespace DataAccess.Entity {
    
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="ItemDeOrdemDeCarregamentoDeRacao")]
    public class ItemDeOrdemDeCarregamentoDeRacaoEntity : global::Domain.entity.BasicEntity {
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _id;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] _timeStamp;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _idOrdem;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _idItemDePedido;
        
        /// <summary>
        /// Decimal comparison ignores trailing zeros: with 2m stored, assigning 2.000m is seen as
        /// equal, keeps 2m and raises nothing.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _quantidade;
        
        /// <summary>
        /// Nullable so the column accepts NULL. A new entity has null in both nullable number
        /// fields, whereas _idOrdem and _idItemDePedido start at 0 until they are assigned.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _idBatelada;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _numeroDaCaixa;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _numeroDoLacre;
        
        /// <summary>
        /// Declared IsDbGenerated, so LINQ to SQL excludes the key from the INSERT and sets the
        /// database value through this setter afterwards.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id {
            get {
                return this._id;
            }
            set {
                if ((this._id != value)) {
                    this._id = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.Id);
                }
            }
        }
        
        /// <summary>
        /// The row-version column is compared by LINQ to SQL in update and delete statements and
        /// refreshed after submit; the != here is a reference test on the array, not a byte-by-byte
        /// one.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
        public override byte[] TimeStamp {
            get {
                return this._timeStamp;
            }
            set {
                if ((this._timeStamp != value)) {
                    this._timeStamp = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.TimeStamp);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdOrdem {
            get {
                return this._idOrdem;
            }
            set {
                if ((this._idOrdem != value)) {
                    this._idOrdem = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.IdOrdem);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdItemDePedido {
            get {
                return this._idItemDePedido;
            }
            set {
                if ((this._idItemDePedido != value)) {
                    this._idItemDePedido = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.IdItemDePedido);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal Quantidade {
            get {
                return this._quantidade;
            }
            set {
                if ((this._quantidade != value)) {
                    this._quantidade = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.Quantidade);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdBatelada {
            get {
                return this._idBatelada;
            }
            set {
                if ((this._idBatelada != value)) {
                    this._idBatelada = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.IdBatelada);
                }
            }
        }
        
        /// <summary>
        /// The lifted != on int? makes null to 3 and 3 to null changes while null to null is not,
        /// so only the first two raise the notification.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> NumeroDaCaixa {
            get {
                return this._numeroDaCaixa;
            }
            set {
                if ((this._numeroDaCaixa != value)) {
                    this._numeroDaCaixa = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.NumeroDaCaixa);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NumeroDoLacre {
            get {
                return this._numeroDoLacre;
            }
            set {
                // String != compares contents, so an equal string from another source is not
                // stored and raises no notification.
                if ((this._numeroDoLacre != value)) {
                    this._numeroDoLacre = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.NumeroDoLacre);
                }
            }
        }

        /// <summary>
        /// Has the PropertyChangedEventHandler signature; it acts only when the reported name is
        /// IdOrdem and otherwise returns at once.
        /// </summary>
        public void BOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The args are read before the try, so null args throw to the caller instead of being
            // swallowed.
            if (e.PropertyName != "IdOrdem") return;

            try
            {
                // The lookup uses the literal name, which equals the checked name. A missing
                // property on the sender, a null or non-int value, or a null sender each throws
                // into the empty catch, and IdOrdem keeps its previous value. When the copy
                // succeeds, the setter raises IdOrdem only if the number differs.
                IdOrdem = (int)sender.GetType()
                    .GetProperty("IdOrdem")
                    .GetValue(sender, null);
            }
            catch { }
        }
    }
}
