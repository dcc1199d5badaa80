/*
 * Maps rows of the AutorizacaoDePagamento table to objects through LINQ to SQL attributes, with
 * one private field behind each mapped property. Each setter stores a value only when it differs
 * from the current one, then passes the matching PropertyNames entry to the inherited
 * SendPropertyChanged, so assigning an equal value again does nothing. No Column sets Storage, so
 * LINQ to SQL also fills instances through these setters when it loads rows.
 */
namespace DataAccess.Entity {
    using System.Data.Linq.Mapping;
    using System.Diagnostics;
    using Domain.entity;


    [Table(Name="AutorizacaoDePagamento")]
    public class AutorizacaoDePagamentoEntity : BasicEntity {
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime _DataDeReferencia;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdContaCorrente;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _PagamentoAutorizado;

        /// <summary>
        /// The database assigns Id on insert. LINQ to SQL leaves it out of the INSERT and reads the
        /// generated value back afterward, so a value set here before insert is not the one stored.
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
        /// IsVersion makes this column the optimistic-concurrency check in updates and deletes, and
        /// LINQ to SQL refreshes it after each submit.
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
        public System.DateTime DataDeReferencia {
            get {
                return this._DataDeReferencia;
            }
            set {
                if ((this._DataDeReferencia != value)) {
                    this._DataDeReferencia = value;
                    this.SendPropertyChanged(this.PropertyNames.DataDeReferencia);
                }
            }
        }
        
        [Column()]
        public int IdContaCorrente {
            get {
                return this._IdContaCorrente;
            }
            set {
                if ((this._IdContaCorrente != value)) {
                    this._IdContaCorrente = value;
                    this.SendPropertyChanged(this.PropertyNames.IdContaCorrente);
                }
            }
        }
        
        /// <summary>
        /// DbType smallint keeps the flag in a numeric column, and LINQ to SQL converts the bool to
        /// and from that number.
        /// </summary>
        [Column(DbType="smallint")]
        public bool PagamentoAutorizado {
            get {
                return this._PagamentoAutorizado;
            }
            set {
                if ((this._PagamentoAutorizado != value)) {
                    this._PagamentoAutorizado = value;
                    this.SendPropertyChanged(this.PropertyNames.PagamentoAutorizado);
                }
            }
        }
    }
}
