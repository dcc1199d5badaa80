/*
 * Maps one ClassificacaoDeProduto row through LINQ to SQL. It holds a generated key, a version
 * stamp, required integer columns, optional nullable ids, a DateTime DataEHora, text columns and
 * two bools stored as smallint. Each setter compares the incoming value with its backing field,
 * and only on a difference assigns it and calls the inherited SendPropertyChanged with the
 * property name. No member derives or checks one column from another. For example,
 * NumeroTesteSojaIntacta and TesteSojaIntactaPositivo can be set whatever DeclarouSojaIntacta
 * holds.
 */
namespace DataAccess.Entity {
    [global::System.Data.Linq.Mapping.TableAttribute(Name="ClassificacaoDeProduto")]
    public class ClassificacaoDeProdutoEntity : Domain.entity.BasicEntity {
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _Id;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;
        
        /// <summary>
        /// _IdCultura and _IdTabela are non-nullable, so an unset instance holds 0 for them and
        /// writes 0 on insert. The nullable ids can instead stay null and map to NULL.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _IdCultura;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdFazenda;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdFornecedor;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _IdTabela;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdPesagem;
        
        /// <summary>
        /// A nullable int: it holds whole numbers only, and null stands for a NULL column rather
        /// than 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _QuantidadeBase;
        
        /// <summary>
        /// Until it is assigned, this holds default(DateTime), which is DateTime.MinValue, and that
        /// is the value an insert would send.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime _DataEHora;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _PlacaDoVeiculo;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Tipo;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _DeclarouSojaIntacta;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _NumeroTesteSojaIntacta;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _TesteSojaIntactaPositivo;

        /// <summary>
        /// IsDbGenerated: the insert omits this column, and the database's value is read back into
        /// Id afterwards.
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
        /// Version column for optimistic concurrency. Updates and deletes check it against the
        /// stored row and fail with a change conflict if it differs.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
        public override byte[] TimeStamp {
            get {
                return this._TimeStamp;
            }
            set {
                // Byte arrays are compared by reference, so a new array with equal contents still
                // triggers SendPropertyChanged.
                if ((global::System.Object.Equals(this._TimeStamp, value) == false)) {
                    this._TimeStamp = value;
                    this.SendPropertyChanged("TimeStamp");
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdFazenda {
            get {
                return this._IdFazenda;
            }
            set {
                // Lifted comparison on int?: moving from null to 0 reports a change, while
                // assigning null over null does not.
                if ((this._IdFazenda != value)) {
                    this._IdFazenda = value;
                    this.SendPropertyChanged("IdFazenda");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdFornecedor {
            get {
                return this._IdFornecedor;
            }
            set {
                if ((this._IdFornecedor != value)) {
                    this._IdFornecedor = value;
                    this.SendPropertyChanged("IdFornecedor");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdTabela {
            get {
                return this._IdTabela;
            }
            set {
                if ((this._IdTabela != value)) {
                    this._IdTabela = value;
                    this.SendPropertyChanged("IdTabela");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdPesagem {
            get {
                return this._IdPesagem;
            }
            set {
                if ((this._IdPesagem != value)) {
                    this._IdPesagem = value;
                    this.SendPropertyChanged("IdPesagem");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> QuantidadeBase {
            get {
                return this._QuantidadeBase;
            }
            set {
                if ((this._QuantidadeBase != value)) {
                    this._QuantidadeBase = value;
                    this.SendPropertyChanged("QuantidadeBase");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.DateTime DataEHora {
            get {
                return this._DataEHora;
            }
            set {
                // DateTime inequality compares ticks only. A value with the same ticks but a
                // different Kind is treated as unchanged, and the stored Kind is kept.
                if ((this._DataEHora != value)) {
                    this._DataEHora = value;
                    this.SendPropertyChanged("DataEHora");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string PlacaDoVeiculo {
            get {
                return this._PlacaDoVeiculo;
            }
            set {
                // Ordinal content comparison: the same characters in a different case count as a
                // change, and so does a switch between null and an empty string.
                if ((this._PlacaDoVeiculo != value)) {
                    this._PlacaDoVeiculo = value;
                    this.SendPropertyChanged("PlacaDoVeiculo");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Tipo {
            get {
                return this._Tipo;
            }
            set {
                if ((this._Tipo != value)) {
                    this._Tipo = value;
                    this.SendPropertyChanged("Tipo");
                }
            }
        }

        /// <summary>
        /// Stored in a smallint column instead of bit, so LINQ to SQL converts the bool on every
        /// read and write.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
        public bool DeclarouSojaIntacta {
            get {
                return this._DeclarouSojaIntacta;
            }
            set {
                if ((this._DeclarouSojaIntacta != value)) {
                    this._DeclarouSojaIntacta = value;
                    this.SendPropertyChanged("DeclarouSojaIntacta");
                }
            }
        }

        /// <summary>
        /// Held as a string, so any leading zeros or separators are kept exactly as assigned.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NumeroTesteSojaIntacta {
            get {
                return this._NumeroTesteSojaIntacta;
            }
            set {
                if ((this._NumeroTesteSojaIntacta != value)) {
                    this._NumeroTesteSojaIntacta = value;
                    this.SendPropertyChanged("NumeroTesteSojaIntacta");
                }
            }
        }

        /// <summary>
        /// Second smallint-backed flag. It is set independently of DeclarouSojaIntacta and
        /// NumeroTesteSojaIntacta.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
        public bool TesteSojaIntactaPositivo {
            get {
                return this._TesteSojaIntactaPositivo;
            }
            set {
                if ((this._TesteSojaIntactaPositivo != value)) {
                    this._TesteSojaIntactaPositivo = value;
                    this.SendPropertyChanged("TesteSojaIntactaPositivo");
                }
            }
        }
    }
}
