/*
 * Maps one AplicacaoDeInsumo row to an object through LINQ to SQL attributes, with each mapped
 * property backed by a private field. A setter stores a value and passes the property name to the
 * inherited SendPropertyChanged only when the new value differs from the stored one, so
 * reassigning an equal value does nothing. BOChanged copies another object's IdFicha into this row
 * whenever that object reports a change under that name.
 */
namespace DataAccess.Entity {
    [global::System.Data.Linq.Mapping.TableAttribute(Name="AplicacaoDeInsumo")]
    public class AplicacaoDeInsumoEntity : Domain.entity.BasicEntity {
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _Id;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Guid _Uid;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _IdFicha;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _IdItemDeEstoque;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _IdLavoura;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _Dose;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _Area;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _QuantidadeTotal;

        /// <summary>
        /// The database assigns this key on insert, and LINQ to SQL writes the generated value back
        /// through this setter once the insert succeeds.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id {
            get {
                return this._Id;
            }
            set {
                if ((this._Id != value)) {
                    this._Id = value;
                    this.SendPropertyChanged("Id");
                }
            }
        }
        
        /// <summary>
        /// Version column: LINQ to SQL matches it in the WHERE clause of updates and deletes to
        /// detect concurrent changes, then refreshes it after each write.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
        public override byte[] TimeStamp {
            get {
                return this._TimeStamp;
            }
            set {
                // Object.Equals compares byte arrays by reference, so a new array holding
                // identical bytes still counts as a change.
                if ((global::System.Object.Equals(this._TimeStamp, value) == false)) {
                    this._TimeStamp = value;
                    this.SendPropertyChanged("TimeStamp");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Guid Uid {
            get {
                return this._Uid;
            }
            set {
                if ((this._Uid != value)) {
                    this._Uid = value;
                    this.SendPropertyChanged("Uid");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdFicha {
            get {
                return this._IdFicha;
            }
            set {
                if ((this._IdFicha != value)) {
                    this._IdFicha = value;
                    this.SendPropertyChanged("IdFicha");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdItemDeEstoque {
            get {
                return this._IdItemDeEstoque;
            }
            set {
                if ((this._IdItemDeEstoque != value)) {
                    this._IdItemDeEstoque = value;
                    this.SendPropertyChanged("IdItemDeEstoque");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdLavoura {
            get {
                return this._IdLavoura;
            }
            set {
                if ((this._IdLavoura != value)) {
                    this._IdLavoura = value;
                    this.SendPropertyChanged("IdLavoura");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal Dose {
            get {
                return this._Dose;
            }
            set {
                // Decimal equality ignores scale. Replacing 2.5m with 2.50m compares equal, so the
                // stored value stays 2.5m and no change is reported.
                if ((this._Dose != value)) {
                    this._Dose = value;
                    this.SendPropertyChanged("Dose");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal Area {
            get {
                return this._Area;
            }
            set {
                if ((this._Area != value)) {
                    this._Area = value;
                    this.SendPropertyChanged("Area");
                }
            }
        }
        
        /// <summary>
        /// Stored exactly as given. Nothing here recomputes it when Dose or Area changes.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal QuantidadeTotal {
            get {
                return this._QuantidadeTotal;
            }
            set {
                if ((this._QuantidadeTotal != value)) {
                    this._QuantidadeTotal = value;
                    this.SendPropertyChanged("QuantidadeTotal");
                }
            }
        }

        /// <summary>
        /// Matches the PropertyChangedEventHandler signature, so it can be subscribed to another
        /// object's PropertyChanged event. It acts only on the exact, case-sensitive name IdFicha.
        /// </summary>
        public void BOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if (e.PropertyName == "IdFicha") {
                // The PropertyName check above sits outside this try, so a null e still throws to
                // the caller.
                try {
                    // Reads the sender's IdFicha by reflection and unboxes it to int, so a sender
                    // holding 42 sets IdFicha to 42. A missing property, a null value or a value
                    // boxed as another type such as long throws here. The empty catch discards
                    // that error and leaves IdFicha unchanged.
                    this.IdFicha = (int)(sender.GetType().GetProperty("IdFicha").GetValue(sender, null));
                } catch { }
            }
        }
    }
}
