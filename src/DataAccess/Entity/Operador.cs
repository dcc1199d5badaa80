/*
 * Maps a row of the Operador table for LINQ to SQL as a BasicEntity with a generated key, a row
 * version, a name, an active flag stored as int, and two nullable ids. Each property's setter
 * writes its private field and calls OnPropertyChanged with a PropertyNames entry, but only when
 * the value actually changes.
 */
namespace DataAccess.Entity {
    
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="Operador")]
    public class OperadorEntity : global::Domain.entity.BasicEntity {
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _id;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] _timeStamp;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _nome;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _ativo;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _idFazenda;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _idFuncionario;
        
        /// <summary>
        /// The key is database-generated: LINQ to SQL leaves it out of inserts and writes the
        /// assigned value back through this setter.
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
        /// Row-version column for LINQ to SQL's concurrency check on update and delete. Since
        /// arrays compare by reference, assigning a new array with the same bytes still raises the
        /// notification.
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
        public string Nome {
            get {
                return this._nome;
            }
            // String != is a content comparison, so reassigning an equal name is ignored.
            set {
                if ((this._nome != value)) {
                    this._nome = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.Nome);
                }
            }
        }
        
        /// <summary>
        /// DbType int lets this bool be stored in an int column; LINQ to SQL converts between the
        /// two on load and save.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType="int")]
        public bool Ativo {
            get {
                return this._ativo;
            }
            set {
                if ((this._ativo != value)) {
                    this._ativo = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.Ativo);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdFazenda {
            get {
                return this._idFazenda;
            }
            // With lifted comparison on int?, null and a number differ while two nulls are equal,
            // so clearing an already-null IdFazenda raises nothing; IdFuncionario behaves the same
            // way.
            set {
                if ((this._idFazenda != value)) {
                    this._idFazenda = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.IdFazenda);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdFuncionario {
            get {
                return this._idFuncionario;
            }
            set {
                if ((this._idFuncionario != value)) {
                    this._idFuncionario = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.IdFuncionario);
                }
            }
        }
    }
}
