/*
 * Maps a row of the OrdemDeCarregamentoDeRacao table for LINQ to SQL as a BasicEntity. Besides the
 * generated key and the row version, it stores a required id and an issue date with its user id,
 * two optional date-and-user pairs, two strings and an optional id. Every setter stores only its
 * own field and raises OnPropertyChanged only on a real change. Nothing here ties a date to its
 * user id, so each pair can be filled, cleared or left half-set independently.
 */
namespace DataAccess.Entity {


    /// <summary>
    /// The class binds to its table through this attribute, and each property with a
    /// ColumnAttribute binds to a column of the same name.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="OrdemDeCarregamentoDeRacao")]
    public class OrdemDeCarregamentoDeRacaoEntity : global::Domain.entity.BasicEntity {
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _id;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] _timeStamp;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _idGranja;
        
        /// <summary>
        /// Unlike the two later dates, this field is not nullable, so a new entity holds
        /// DateTime.MinValue here until it is assigned.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime _dataDeEmissao;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _idUsuarioDeEmissao;
        
        /// <summary>
        /// Nullable so that a row without this date stores NULL. A new entity starts with null in
        /// every nullable field, and with 0 in _idGranja and _idUsuarioDeEmissao.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<System.DateTime> _dataDeEmbarque;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _idUsuarioDeEmbarque;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<System.DateTime> _dataDeEntrega;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _idUsuarioDeEntrega;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _nomeDoMotorista;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _placaDoVeiculo;
        
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _idPesagem;
        
        /// <summary>
        /// IsDbGenerated means the INSERT omits the key and LINQ to SQL writes the database value
        /// back through this setter, firing the Id notification.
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
        /// LINQ to SQL adds this version to the WHERE clause of updates and deletes and reloads it
        /// after submit. The != here compares array references, so an equal but distinct array
        /// still counts as a change.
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
        public int IdGranja {
            get {
                return this._idGranja;
            }
            set {
                if ((this._idGranja != value)) {
                    this._idGranja = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.IdGranja);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.DateTime DataDeEmissao {
            get {
                return this._dataDeEmissao;
            }
            set {
                // DateTime != compares ticks and ignores Kind, so assigning the same moment with
                // another Kind leaves the stored value and its Kind untouched and raises nothing.
                if ((this._dataDeEmissao != value)) {
                    this._dataDeEmissao = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.DataDeEmissao);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdUsuarioDeEmissao {
            get {
                return this._idUsuarioDeEmissao;
            }
            set {
                if ((this._idUsuarioDeEmissao != value)) {
                    this._idUsuarioDeEmissao = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.IdUsuarioDeEmissao);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<System.DateTime> DataDeEmbarque {
            get {
                return this._dataDeEmbarque;
            }
            set {
                // For DateTime? the lifted != reports null against a value as different and two
                // nulls as equal; when both have values it compares ticks only, as for
                // DataDeEmissao.
                if ((this._dataDeEmbarque != value)) {
                    this._dataDeEmbarque = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.DataDeEmbarque);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdUsuarioDeEmbarque {
            get {
                return this._idUsuarioDeEmbarque;
            }
            set {
                // Setting this user id does not set DataDeEmbarque, and setting the date does not
                // set this id; each is a separate column with its own notification.
                if ((this._idUsuarioDeEmbarque != value)) {
                    this._idUsuarioDeEmbarque = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.IdUsuarioDeEmbarque);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<System.DateTime> DataDeEntrega {
            get {
                return this._dataDeEntrega;
            }
            set {
                if ((this._dataDeEntrega != value)) {
                    this._dataDeEntrega = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.DataDeEntrega);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdUsuarioDeEntrega {
            get {
                return this._idUsuarioDeEntrega;
            }
            set {
                // The same independence applies to the entrega pair: changing either member
                // neither sets nor clears the other.
                if ((this._idUsuarioDeEntrega != value)) {
                    this._idUsuarioDeEntrega = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.IdUsuarioDeEntrega);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NomeDoMotorista {
            get {
                return this._nomeDoMotorista;
            }
            set {
                // Both string setters compare contents, so an equal string from elsewhere is not
                // stored and raises no notification.
                if ((this._nomeDoMotorista != value)) {
                    this._nomeDoMotorista = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.NomeDoMotorista);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string PlacaDoVeiculo {
            get {
                return this._placaDoVeiculo;
            }
            set {
                if ((this._placaDoVeiculo != value)) {
                    this._placaDoVeiculo = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.PlacaDoVeiculo);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdPesagem {
            get {
                return this._idPesagem;
            }
            set {
                // Lifted int? comparison: null to 7 or 7 to null raises the IdPesagem
                // notification, while null to null does not.
                if ((this._idPesagem != value)) {
                    this._idPesagem = value;
                    this.OnPropertyChanged(global::DataAccess.PropertyNames.IdPesagem);
                }
            }
        }
    }
}
