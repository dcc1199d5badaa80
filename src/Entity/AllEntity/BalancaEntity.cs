/*
 * Maps one Balanca row to an object through LINQ to SQL, with a database-generated Id, a TimeStamp
 * version column and plain columns for the remaining values. Most of these values are strings. A
 * few are nullable ints or a nullable DateTime that map to NULL, and Ativa is a bool stored in a
 * smallint column. Every setter follows one pattern: compare with the backing field, and only on a
 * difference assign it and call the inherited SendPropertyChanged with the property name. No
 * member links one column to another, so keeping related columns consistent is left to callers.
 */
namespace DataAccess.Entity {
    [global::System.Data.Linq.Mapping.TableAttribute(Name="Balanca")]
    public class BalancaEntity : Domain.entity.BasicEntity {
        
        /// <summary>
        /// DebuggerBrowsable Never hides the backing fields from debugger variable windows, so
        /// watch the public properties instead.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _Id;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _IdEmpresa;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Nome;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Prefixo;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _Ativa;
        
        /// <summary>
        /// The six fields from _Porta to _ControleDeFluxo are all strings. No parsing or range
        /// check happens in this class, and any text, numeric or not, is stored exactly as
        /// assigned.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Porta;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _TaxaDeTransmissao;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _BitsDeDados;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Paridade;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _BitsDeParada;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _ControleDeFluxo;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Comunicacao;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _EnderecoIP;
        
        /// <summary>
        /// _NumeroDaPorta is a nullable int and _EnderecoIP a string. Either can be null, and
        /// neither is checked against the other.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _NumeroDaPorta;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _PadraoDeLeitura;
        
        /// <summary>
        /// _IdUsuarioBloqueador and _DataEHoraDoBloqueio are separate nullable columns. Nothing
        /// here sets, clears or validates them together, so one may hold a value while the other is
        /// null.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdUsuarioBloqueador;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<System.DateTime> _DataEHoraDoBloqueio;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdBalancaAuxiliar;
        
        /// <summary>
        /// Non-nullable int: a new instance holds 0 until it is assigned, and that 0 is written on
        /// insert.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _CoeficienteDeCorrecao;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _LayoutTicket;

        /// <summary>
        /// The database generates this key on insert, and LINQ to SQL copies it back into Id
        /// afterwards. Values set beforehand are not sent in the insert.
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
        /// Version stamp that LINQ to SQL compares during updates and deletes. A mismatch with the
        /// stored row ends in a change conflict, and a successful write refreshes it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
        public override byte[] TimeStamp {
            get {
                return this._TimeStamp;
            }
            set {
                // Reference comparison on arrays: only the same instance, or null over null, is
                // seen as unchanged.
                if ((global::System.Object.Equals(this._TimeStamp, value) == false)) {
                    this._TimeStamp = value;
                    this.SendPropertyChanged("TimeStamp");
                }
            }
        }
        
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
        public string Nome {
            get {
                return this._Nome;
            }
            set {
                // String inequality compares contents ordinally. A different string instance with
                // the same characters is not a change, while a change of case, or a switch between
                // null and an empty string, is a change.
                if ((this._Nome != value)) {
                    this._Nome = value;
                    this.SendPropertyChanged("Nome");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Prefixo {
            get {
                return this._Prefixo;
            }
            set {
                if ((this._Prefixo != value)) {
                    this._Prefixo = value;
                    this.SendPropertyChanged("Prefixo");
                }
            }
        }
        
        /// <summary>
        /// Mapped to a smallint column rather than bit. LINQ to SQL converts the bool to and from
        /// that numeric type when reading and writing.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
        public bool Ativa {
            get {
                return this._Ativa;
            }
            set {
                if ((this._Ativa != value)) {
                    this._Ativa = value;
                    this.SendPropertyChanged("Ativa");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Porta {
            get {
                return this._Porta;
            }
            set {
                if ((this._Porta != value)) {
                    this._Porta = value;
                    this.SendPropertyChanged("Porta");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string TaxaDeTransmissao {
            get {
                return this._TaxaDeTransmissao;
            }
            set {
                if ((this._TaxaDeTransmissao != value)) {
                    this._TaxaDeTransmissao = value;
                    this.SendPropertyChanged("TaxaDeTransmissao");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string BitsDeDados {
            get {
                return this._BitsDeDados;
            }
            set {
                if ((this._BitsDeDados != value)) {
                    this._BitsDeDados = value;
                    this.SendPropertyChanged("BitsDeDados");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Paridade {
            get {
                return this._Paridade;
            }
            set {
                if ((this._Paridade != value)) {
                    this._Paridade = value;
                    this.SendPropertyChanged("Paridade");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string BitsDeParada {
            get {
                return this._BitsDeParada;
            }
            set {
                if ((this._BitsDeParada != value)) {
                    this._BitsDeParada = value;
                    this.SendPropertyChanged("BitsDeParada");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string ControleDeFluxo {
            get {
                return this._ControleDeFluxo;
            }
            set {
                if ((this._ControleDeFluxo != value)) {
                    this._ControleDeFluxo = value;
                    this.SendPropertyChanged("ControleDeFluxo");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Comunicacao {
            get {
                return this._Comunicacao;
            }
            set {
                if ((this._Comunicacao != value)) {
                    this._Comunicacao = value;
                    this.SendPropertyChanged("Comunicacao");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string EnderecoIP {
            get {
                return this._EnderecoIP;
            }
            set {
                if ((this._EnderecoIP != value)) {
                    this._EnderecoIP = value;
                    this.SendPropertyChanged("EnderecoIP");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> NumeroDaPorta {
            get {
                return this._NumeroDaPorta;
            }
            set {
                // Lifted comparison on int?: null against null is equal and silent, while null
                // against 0 differs and reports a change.
                if ((this._NumeroDaPorta != value)) {
                    this._NumeroDaPorta = value;
                    this.SendPropertyChanged("NumeroDaPorta");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string PadraoDeLeitura {
            get {
                return this._PadraoDeLeitura;
            }
            set {
                if ((this._PadraoDeLeitura != value)) {
                    this._PadraoDeLeitura = value;
                    this.SendPropertyChanged("PadraoDeLeitura");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdUsuarioBloqueador {
            get {
                return this._IdUsuarioBloqueador;
            }
            set {
                if ((this._IdUsuarioBloqueador != value)) {
                    this._IdUsuarioBloqueador = value;
                    this.SendPropertyChanged("IdUsuarioBloqueador");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<System.DateTime> DataEHoraDoBloqueio {
            get {
                return this._DataEHoraDoBloqueio;
            }
            set {
                // Nullable DateTime comparison looks only at ticks. Two values with the same ticks
                // but a different Kind are equal, so a switch of Kind alone is not stored or
                // reported.
                if ((this._DataEHoraDoBloqueio != value)) {
                    this._DataEHoraDoBloqueio = value;
                    this.SendPropertyChanged("DataEHoraDoBloqueio");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdBalancaAuxiliar {
            get {
                return this._IdBalancaAuxiliar;
            }
            set {
                // A null here maps to NULL in the column. Any int is otherwise accepted as it is.
                if ((this._IdBalancaAuxiliar != value)) {
                    this._IdBalancaAuxiliar = value;
                    this.SendPropertyChanged("IdBalancaAuxiliar");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int CoeficienteDeCorrecao {
            get {
                return this._CoeficienteDeCorrecao;
            }
            set {
                // An int, so fractional values cannot be held. Assigning the value it already has
                // is ignored.
                if ((this._CoeficienteDeCorrecao != value)) {
                    this._CoeficienteDeCorrecao = value;
                    this.SendPropertyChanged("CoeficienteDeCorrecao");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string LayoutTicket {
            get {
                return this._LayoutTicket;
            }
            set {
                // Like the other string columns, it is stored exactly as assigned, with no length
                // or format check in this class.
                if ((this._LayoutTicket != value)) {
                    this._LayoutTicket = value;
                    this.SendPropertyChanged("LayoutTicket");
                }
            }
        }
    }
}
