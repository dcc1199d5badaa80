/*
 * Maps the EventoDeIntegracaoDORNEVO table through LINQ to SQL. Each record holds a creation time,
 * a user id, the text fields Origem, Classe and Dados, an int IdOrigem, and an optional processing
 * time. Setters keep a private field per column and pass the matching PropertyNames entry to the
 * inherited SendPropertyChanged only when the value changes. DataEHoraDoProcessamento is the only
 * nullable column here, so null is a distinct state for it and is written as SQL NULL.
 */
namespace DataAccess.Entity {
    using System.Data.Linq.Mapping;
    using System.Diagnostics;
    using Domain.entity;


    [Table(Name="EventoDeIntegracaoDORNEVO")]
    public class EventoDeIntegracaoDORNEVOEntity : BasicEntity {
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime _DataEHoraDaCriacao;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdUsuario;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Origem;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdOrigem;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Classe;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Dados;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<System.DateTime> _DataEHoraDoProcessamento;

        /// <summary>
        /// The database generates Id on insert and LINQ to SQL copies it back, so a new event's Id
        /// is meaningful only after submit.
        /// </summary>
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

        /// <summary>
        /// The version column lets LINQ to SQL detect concurrent updates of the same row. If the
        /// stored stamp no longer matches, the submit raises a change conflict instead of writing.
        /// </summary>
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
        public System.DateTime DataEHoraDaCriacao {
            get {
                return this._DataEHoraDaCriacao;
            }
            set {
                // DateTime inequality ignores Kind, so marking the same ticks as UTC or local
                // leaves both the field and its Kind untouched.
                if ((this._DataEHoraDaCriacao != value)) {
                    this._DataEHoraDaCriacao = value;
                    this.SendPropertyChanged(this.PropertyNames.DataEHoraDaCriacao);
                }
            }
        }
        
        [Column()]
        public int IdUsuario {
            get {
                return this._IdUsuario;
            }
            set {
                if ((this._IdUsuario != value)) {
                    this._IdUsuario = value;
                    this.SendPropertyChanged(this.PropertyNames.IdUsuario);
                }
            }
        }
        
        [Column()]
        public string Origem {
            get {
                return this._Origem;
            }
            set {
                // string.Equals here is ordinal and null-safe, so null and "" differ, and each
                // change from one to the other is reported.
                if ((string.Equals(this._Origem, value) == false)) {
                    this._Origem = value;
                    this.SendPropertyChanged(this.PropertyNames.Origem);
                }
            }
        }
        
        [Column()]
        public int IdOrigem {
            get {
                return this._IdOrigem;
            }
            set {
                if ((this._IdOrigem != value)) {
                    this._IdOrigem = value;
                    this.SendPropertyChanged(this.PropertyNames.IdOrigem);
                }
            }
        }
        
        [Column()]
        public string Classe {
            get {
                return this._Classe;
            }
            set {
                if ((string.Equals(this._Classe, value) == false)) {
                    this._Classe = value;
                    this.SendPropertyChanged(this.PropertyNames.Classe);
                }
            }
        }
        
        [Column()]
        public string Dados {
            get {
                return this._Dados;
            }
            set {
                // Dados is compared in full on every set. When the old and new texts have the same
                // length, the check takes time proportional to that length.
                if ((string.Equals(this._Dados, value) == false)) {
                    this._Dados = value;
                    this.SendPropertyChanged(this.PropertyNames.Dados);
                }
            }
        }
        
        [Column()]
        public System.Nullable<System.DateTime> DataEHoraDoProcessamento {
            get {
                return this._DataEHoraDoProcessamento;
            }
            set {
                // The comparison is lifted: null to null is no change, null to a date or a date to
                // null is a change, and two dates compare by ticks as above.
                if ((this._DataEHoraDoProcessamento != value)) {
                    this._DataEHoraDoProcessamento = value;
                    this.SendPropertyChanged(this.PropertyNames.DataEHoraDoProcessamento);
                }
            }
        }
    }
}
