/*
 * Maps the BateladaDeRacao table to an object through LINQ to SQL, pairing each column property
 * with a private field. Setters store and report a value only on an actual change, passing the
 * matching PropertyNames entry to the inherited SendPropertyChanged. On a fresh instance, defaults
 * such as 0, false or null never trigger a report when loaded, because they equal the fields'
 * initial values. The quantities are decimals compared by value, the flag is stored in an int
 * column, and the free-text field compares strings exactly.
 */
namespace DataAccess.Entity {
    using System.Data.Linq.Mapping;
    using System.Diagnostics;
    using Domain.entity;


    [Table(Name="BateladaDeRacao")]
    public class BateladaDeRacaoEntity : BasicEntity {
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime _DataDeProducao;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _NumeroDaBatelada;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdItemDeEstoque;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _QuantidadeAProduzir;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _QuantidadeProduzida;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _IsAvulsa;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Observacoes;

        /// <summary>
        /// Id is filled by the database on insert and read back by LINQ to SQL, so a new instance
        /// holds 0 until it is submitted, unless it is set by hand.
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

        [Column(IsVersion=true)]
        public override byte[] TimeStamp {
            get {
                return this._TimeStamp;
            }
            set {
                // object.Equals on arrays compares references, so a fresh array with the same
                // bytes still counts as a change and is reported.
                if ((object.Equals(this._TimeStamp, value) == false)) {
                    this._TimeStamp = value;
                    this.SendPropertyChanged(this.PropertyNames.TimeStamp);
                }
            }
        }
        
        [Column()]
        public System.DateTime DataDeProducao {
            get {
                return this._DataDeProducao;
            }
            set {
                // DateTime inequality compares ticks only, so assigning the same instant with a
                // different Kind keeps the old value and reports nothing.
                if ((this._DataDeProducao != value)) {
                    this._DataDeProducao = value;
                    this.SendPropertyChanged(this.PropertyNames.DataDeProducao);
                }
            }
        }
        
        [Column()]
        public int NumeroDaBatelada {
            get {
                return this._NumeroDaBatelada;
            }
            set {
                if ((this._NumeroDaBatelada != value)) {
                    this._NumeroDaBatelada = value;
                    this.SendPropertyChanged(this.PropertyNames.NumeroDaBatelada);
                }
            }
        }
        
        [Column()]
        public int IdItemDeEstoque {
            get {
                return this._IdItemDeEstoque;
            }
            set {
                if ((this._IdItemDeEstoque != value)) {
                    this._IdItemDeEstoque = value;
                    this.SendPropertyChanged(this.PropertyNames.IdItemDeEstoque);
                }
            }
        }
        
        [Column()]
        public decimal QuantidadeAProduzir {
            get {
                return this._QuantidadeAProduzir;
            }
            set {
                // Decimal comparison ignores scale: 10.0m and 10.00m are equal, so switching
                // between them neither stores the new scale nor reports a change.
                if ((this._QuantidadeAProduzir != value)) {
                    this._QuantidadeAProduzir = value;
                    this.SendPropertyChanged(this.PropertyNames.QuantidadeAProduzir);
                }
            }
        }
        
        [Column()]
        public decimal QuantidadeProduzida {
            get {
                return this._QuantidadeProduzida;
            }
            set {
                if ((this._QuantidadeProduzida != value)) {
                    this._QuantidadeProduzida = value;
                    this.SendPropertyChanged(this.PropertyNames.QuantidadeProduzida);
                }
            }
        }
        
        /// <summary>
        /// The int column holds the flag, and LINQ to SQL converts the bool to and from that
        /// number.
        /// </summary>
        [Column(DbType="int")]
        public bool IsAvulsa {
            get {
                return this._IsAvulsa;
            }
            set {
                if ((this._IsAvulsa != value)) {
                    this._IsAvulsa = value;
                    this.SendPropertyChanged(this.PropertyNames.IsAvulsa);
                }
            }
        }
        
        [Column()]
        public string Observacoes {
            get {
                return this._Observacoes;
            }
            set {
                // The static string.Equals is ordinal, case-sensitive and null-safe. Changing "a"
                // to "A", or null to an empty string, counts as a change, while null to null does
                // not.
                if ((string.Equals(this._Observacoes, value) == false)) {
                    this._Observacoes = value;
                    this.SendPropertyChanged(this.PropertyNames.Observacoes);
                }
            }
        }
    }
}
