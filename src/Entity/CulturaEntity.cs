/*
 * Maps the Cultura table to an object through LINQ to SQL, with a private field behind each mapped
 * property. Whenever a setter receives a different value, it reports the change through the
 * inherited SendPropertyChanged. The columns mix required ints, nullable ints whose null stands
 * for an empty column, a flag held in an int column, and a decimal with fixed precision. LINQ to
 * SQL fills instances through these same setters when it loads rows, since no Column names a
 * Storage field.
 */
namespace DataAccess.Entity {
    using System.Data.Linq.Mapping;
    using System.Diagnostics;
    using Domain.entity;


    [Table(Name="Cultura")]
    public class CulturaEntity : BasicEntity {
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Nome;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Comercial;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Cobertura;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _Ativo;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdUnidadeDeMedida;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdContaCulturasEmFormacao;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdContaCmv;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _FatorDeConversaoBushelSaca;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _PesoEspecifico;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdContaDeReceita;

        /// <summary>
        /// Id comes from the database on insert. LINQ to SQL excludes it from the INSERT and copies
        /// the generated value back afterward.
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
        /// As the version column, TimeStamp is compared in update and delete statements. If another
        /// process changed the row after it was loaded, the submit fails with a change conflict
        /// rather than overwriting that row.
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
        public string Nome {
            get {
                return this._Nome;
            }
            set {
                // Ordinal comparison means a name that differs only in case, such as "abc" against
                // "ABC", counts as a change and is reported.
                if ((string.Equals(this._Nome, value) == false)) {
                    this._Nome = value;
                    this.SendPropertyChanged(this.PropertyNames.Nome);
                }
            }
        }
        
        [Column()]
        public int Comercial {
            get {
                return this._Comercial;
            }
            set {
                if ((this._Comercial != value)) {
                    this._Comercial = value;
                    this.SendPropertyChanged(this.PropertyNames.Comercial);
                }
            }
        }
        
        [Column()]
        public int Cobertura {
            get {
                return this._Cobertura;
            }
            set {
                if ((this._Cobertura != value)) {
                    this._Cobertura = value;
                    this.SendPropertyChanged(this.PropertyNames.Cobertura);
                }
            }
        }
        
        /// <summary>
        /// Ativo is a bool in code but an int in the database, and LINQ to SQL converts between
        /// them.
        /// </summary>
        [Column(DbType="int")]
        public bool Ativo {
            get {
                return this._Ativo;
            }
            set {
                if ((this._Ativo != value)) {
                    this._Ativo = value;
                    this.SendPropertyChanged(this.PropertyNames.Ativo);
                }
            }
        }
        
        [Column()]
        public int IdUnidadeDeMedida {
            get {
                return this._IdUnidadeDeMedida;
            }
            set {
                if ((this._IdUnidadeDeMedida != value)) {
                    this._IdUnidadeDeMedida = value;
                    this.SendPropertyChanged(this.PropertyNames.IdUnidadeDeMedida);
                }
            }
        }
        
        [Column()]
        public System.Nullable<int> IdContaCulturasEmFormacao {
            get {
                return this._IdContaCulturasEmFormacao;
            }
            set {
                // Comparison of Nullable<int> is lifted. Null against null is equal and stays
                // silent, while null against 0 differs, so clearing a stored 0 to null is
                // reported.
                if ((this._IdContaCulturasEmFormacao != value)) {
                    this._IdContaCulturasEmFormacao = value;
                    this.SendPropertyChanged(this.PropertyNames.IdContaCulturasEmFormacao);
                }
            }
        }
        
        [Column()]
        public System.Nullable<int> IdContaCmv {
            get {
                return this._IdContaCmv;
            }
            set {
                if ((this._IdContaCmv != value)) {
                    this._IdContaCmv = value;
                    this.SendPropertyChanged(this.PropertyNames.IdContaCmv);
                }
            }
        }
        
        /// <summary>
        /// decimal(12,6) allows six digits after the point and six before it. The setter still
        /// accepts any decimal, such as 1.2345678m, and keeps it in memory as is; the column's
        /// limits apply only when the row is written.
        /// </summary>
        [Column(DbType="decimal(12,6)")]
        public decimal FatorDeConversaoBushelSaca {
            get {
                return this._FatorDeConversaoBushelSaca;
            }
            set {
                if ((this._FatorDeConversaoBushelSaca != value)) {
                    this._FatorDeConversaoBushelSaca = value;
                    this.SendPropertyChanged(this.PropertyNames.FatorDeConversaoBushelSaca);
                }
            }
        }
        
        [Column()]
        public int PesoEspecifico {
            get {
                return this._PesoEspecifico;
            }
            set {
                if ((this._PesoEspecifico != value)) {
                    this._PesoEspecifico = value;
                    this.SendPropertyChanged(this.PropertyNames.PesoEspecifico);
                }
            }
        }
        
        /// <summary>
        /// As with the other nullable int columns, null here is written as SQL NULL and any other
        /// value as that number.
        /// </summary>
        [Column()]
        public System.Nullable<int> IdContaDeReceita {
            get {
                return this._IdContaDeReceita;
            }
            set {
                if ((this._IdContaDeReceita != value)) {
                    this._IdContaDeReceita = value;
                    this.SendPropertyChanged(this.PropertyNames.IdContaDeReceita);
                }
            }
        }
    }
}
