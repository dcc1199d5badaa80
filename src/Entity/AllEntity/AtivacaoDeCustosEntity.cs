/*
 * Maps one AtivacaoDeCustos row through LINQ to SQL: a generated key, a version stamp and three
 * integer columns. Each setter assigns the new value and calls SendPropertyChanged with the
 * property name only when that value differs from the stored one.
 */
namespace DataAccess.Entity {
    [global::System.Data.Linq.Mapping.TableAttribute(Name="AtivacaoDeCustos")]
    public class AtivacaoDeCustosEntity : Domain.entity.BasicEntity {
            
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _Id;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _IdEmpresa;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _IdAnoAgricola;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _IdCultura;

        /// <summary>
        /// IsDbGenerated keeps this column out of the INSERT. The value the database produces is
        /// read back into Id after the insert succeeds.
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
        /// Used for optimistic concurrency. An update or delete whose stamp no longer matches the
        /// stored row raises a change conflict instead of overwriting the row.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
        public override byte[] TimeStamp {
            get {
                return this._TimeStamp;
            }
            set {
                // Arrays are compared by reference here, so any new array instance is treated as a
                // change, even if its bytes are the same.
                if ((global::System.Object.Equals(this._TimeStamp, value) == false)) {
                    this._TimeStamp = value;
                    this.SendPropertyChanged("TimeStamp");
                }
            }
        }
        
        /// <summary>
        /// These three columns are non-nullable ints. An instance that never has them assigned
        /// holds 0 for each, and 0 is what an insert writes.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdEmpresa {
            get {
                return this._IdEmpresa;
            }
            set {
                if ((this._IdEmpresa != value)) {
                    this._IdEmpresa = value;
                    this.SendPropertyChanged("IdEmpresa");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdAnoAgricola {
            get {
                return this._IdAnoAgricola;
            }
            set {
                if ((this._IdAnoAgricola != value)) {
                    this._IdAnoAgricola = value;
                    this.SendPropertyChanged("IdAnoAgricola");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdCultura {
            get {
                return this._IdCultura;
            }
            set {
                if ((this._IdCultura != value)) {
                    this._IdCultura = value;
                    this.SendPropertyChanged("IdCultura");
                }
            }
        }
    }
}
