/*
 * Maps one row of the ImportacaoDeDados table through LINQ to SQL attributes to a mutable entity
 * derived from BasicEntity. Each column has a private backing field hidden from the debugger and a
 * public property whose setter stores the value and calls OnPropertyChanged with a name from
 * PropertyNames, but only when the new value differs from the stored one. Id and TimeStamp
 * override base members and carry the generated key and the row-version mappings; the other six
 * properties are plain columns. Each setter touches only its own field, so properties can be
 * assigned in any order.
 */
namespace DataAccess.Entity {
    
    
    /// <summary>
    /// The class is tied to its table by this attribute, and each column by the ColumnAttribute on
    /// a property; LINQ to SQL ignores members that carry no ColumnAttribute.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="ImportacaoDeDados")]
    public class ImportacaoDeDadosEntity : global::Domain.entity.BasicEntity {
        
        /// <summary>
        /// DebuggerBrowsable(Never) hides the backing fields in debugger windows, so a watch on the
        /// entity shows each value once, through its property.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _id;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] _timeStamp;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _tipo;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime _dataDaTransacao;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime _dataEHora;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _idUsuario;
        
        /// <summary>
        /// Nullable so the column can hold NULL; a newly constructed entity has null here, while
        /// the non-nullable fields start at 0 or DateTime.MinValue, and the string and array fields
        /// start at null.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _idUnidadeDeNegocio;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _sumario;
        
        /// <summary>
        /// IsDbGenerated makes LINQ to SQL leave the key out of the INSERT and write the value the
        /// database assigned back through this setter, which then raises the notification.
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
        /// IsVersion marks the row-version column that LINQ to SQL checks on update and delete and
        /// refreshes after each submit. On arrays, != compares references, so a new array holding
        /// the same bytes still counts as a change and raises the notification.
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
        public string Tipo {
            get {
                return this._tipo;
            }
            set {
                if ((this._tipo != value)) {
                    this._tipo = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.Tipo);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.DateTime DataDaTransacao {
            get {
                return this._dataDaTransacao;
            }
            set {
                // DateTime != compares ticks only and ignores Kind, so assigning the same instant
                // with a different Kind keeps the old value, Kind included, and raises nothing.
                if ((this._dataDaTransacao != value)) {
                    this._dataDaTransacao = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.DataDaTransacao);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.DateTime DataEHora {
            get {
                return this._dataEHora;
            }
            set {
                if ((this._dataEHora != value)) {
                    this._dataEHora = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.DataEHora);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdUsuario {
            get {
                return this._idUsuario;
            }
            set {
                if ((this._idUsuario != value)) {
                    this._idUsuario = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.IdUsuario);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdUnidadeDeNegocio {
            get {
                return this._idUnidadeDeNegocio;
            }
            set {
                // The lifted != treats two nulls as equal and null against any number as
                // different: null to 5 or 5 to null raises the notification, null to null does
                // not.
                if ((this._idUnidadeDeNegocio != value)) {
                    this._idUnidadeDeNegocio = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.IdUnidadeDeNegocio);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Sumario {
            get {
                return this._sumario;
            }
            set {
                // String != compares contents, so assigning an equal string from another source
                // neither replaces the stored reference nor raises a notification.
                if ((this._sumario != value)) {
                    this._sumario = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.Sumario);
                }
            }
        }
    }
}
