/*
 * Maps a row of the DocumentoEmMoedaEstrangeira table through LINQ to SQL. The row has a
 * database-generated key, a row-version column, a document type and id, and a currency id. It also
 * holds principal, interest and total amounts, initial and final exchange dates and rates, the
 * amounts at each rate, the variation of each amount, and a situation id. The class only stores
 * these values and computes none of them, so whatever assigns them must keep them consistent with
 * each other. Each setter stores and calls SendPropertyChanged only when the new value differs
 * from the field.
 */
using Domain.entity;
using System.Data.Linq.Mapping;
using System.Diagnostics;


namespace DataAccess.Entity {
    /// <summary>
    /// Column names come from the property names because no Column attribute here sets a Name.
    /// </summary>
    [Table(Name = "DocumentoEmMoedaEstrangeira")]
    public class DocumentoEmMoedaEstrangeiraEntity : BasicEntity {
        /// <summary>
        /// Backing fields are hidden from the debugger. A field left unset keeps its type default,
        /// which is 0 for the numbers and ids and DateTime.MinValue for the dates, and that default
        /// is what an insert sends.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _IdDocumentoEmMoedaEstrangeira;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private byte[] _timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _TipoDeDocumento;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _IdDocumento;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _IdMoeda;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _ValorPrincipal;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _ValorDosJuros;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _ValorTotal;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private System.DateTime _DataDoCambioInicial;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private System.DateTime _DataDoCambioFinal;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _TaxaDeCambioInicial;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _TaxaDeCambioFinal;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _ValorPrincipalAoCambioInicial;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _ValorDosJurosAoCambioInicial;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _ValorTotalAoCambioInicial;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _ValorPrincipalAoCambioFinal;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _ValorDosJurosAoCambioFinal;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _ValorTotalAoCambioFinal;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _ValorDaVariacaoCambialDoPrincipal;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _ValorDaVariacaoCambialDosJuros;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _ValorDaVariacaoCambialTotal;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _IdSituacaoDoCambio;

        /// <summary>
        /// Key assigned by the database on insert and written back into this property after the
        /// save; a value set earlier is not sent.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id {
            get => _IdDocumentoEmMoedaEstrangeira;
            set {
                if (_IdDocumentoEmMoedaEstrangeira != value) {
                    _IdDocumentoEmMoedaEstrangeira = value;
                    SendPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Row-version column checked by LINQ to SQL on update to catch concurrent edits. Static
        /// Equals compares array references, so a fresh array with identical bytes still notifies.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp {
            get => _timeStamp;
            set {
                if (!Equals(_timeStamp, value)) {
                    _timeStamp = value;
                    SendPropertyChanged("TimeStamp");
                }
            }
        }

        [Column]
        public string TipoDeDocumento {
            get { return _TipoDeDocumento; }
            set {
                // Ordinal, case-sensitive comparison that accepts null, so "NF" over "nf" is a
                // change.
                if (!string.Equals(_TipoDeDocumento, value)) {
                    _TipoDeDocumento = value;
                    SendPropertyChanged("TipoDeDocumento");
                }
            }
        }

        [Column]
        public int IdDocumento {
            get { return _IdDocumento; }
            set {
                // Plain int comparison; the type cannot hold null, so a document id that was never
                // set shows as 0.
                if (_IdDocumento != value) {
                    _IdDocumento = value;
                    SendPropertyChanged("IdDocumento");
                }
            }
        }

        [Column]
        public int IdMoeda {
            get { return _IdMoeda; }
            set {
                if (_IdMoeda != value) {
                    _IdMoeda = value;
                    SendPropertyChanged("IdMoeda");
                }
            }
        }

        [Column]
        public decimal ValorPrincipal {
            get { return _ValorPrincipal; }
            set {
                // decimal.Equals ignores trailing zeros, so setting 100.00 over 100 is no change
                // and the field keeps 100.
                if (!decimal.Equals(_ValorPrincipal, value)) {
                    _ValorPrincipal = value;
                    SendPropertyChanged("ValorPrincipal");
                }
            }
        }

        [Column]
        public decimal ValorDosJuros {
            get { return _ValorDosJuros; }
            set {
                if (!decimal.Equals(_ValorDosJuros, value)) {
                    _ValorDosJuros = value;
                    SendPropertyChanged("ValorDosJuros");
                }
            }
        }

        /// <summary>
        /// Not computed from ValorPrincipal and ValorDosJuros here: with principal 1000 and
        /// interest 50, this property still holds whatever was last assigned until the caller sets
        /// 1050.
        /// </summary>
        [Column]
        public decimal ValorTotal {
            get { return _ValorTotal; }
            set {
                if (!decimal.Equals(_ValorTotal, value)) {
                    _ValorTotal = value;
                    SendPropertyChanged("ValorTotal");
                }
            }
        }

        [Column]
        public System.DateTime DataDoCambioInicial {
            get { return _DataDoCambioInicial; }
            set {
                // DateTime equality compares ticks only and ignores Kind, so a Utc value with the
                // same ticks as a stored Local value is treated as equal and not stored.
                if (!System.DateTime.Equals(_DataDoCambioInicial, value)) {
                    _DataDoCambioInicial = value;
                    SendPropertyChanged("DataDoCambioInicial");
                }
            }
        }

        [Column]
        public System.DateTime DataDoCambioFinal {
            get { return _DataDoCambioFinal; }
            set {
                if (!System.DateTime.Equals(_DataDoCambioFinal, value)) {
                    _DataDoCambioFinal = value;
                    SendPropertyChanged("DataDoCambioFinal");
                }
            }
        }

        /// <summary>
        /// The column is declared as SQL float while the property is decimal, so the rate passes
        /// through binary floating point on each save and load. It may come back without the exact
        /// decimal digits that were set.
        /// </summary>
        [Column(DbType = "float")]
        public decimal TaxaDeCambioInicial {
            get { return _TaxaDeCambioInicial; }
            set {
                if (!decimal.Equals(_TaxaDeCambioInicial, value)) {
                    _TaxaDeCambioInicial = value;
                    SendPropertyChanged("TaxaDeCambioInicial");
                }
            }
        }

        /// <summary>
        /// Uses the same float storage as the initial rate. Nothing here ties this rate to
        /// DataDoCambioFinal; each is set on its own.
        /// </summary>
        [Column(DbType = "float")]
        public decimal TaxaDeCambioFinal {
            get { return _TaxaDeCambioFinal; }
            set {
                if (!decimal.Equals(_TaxaDeCambioFinal, value)) {
                    _TaxaDeCambioFinal = value;
                    SendPropertyChanged("TaxaDeCambioFinal");
                }
            }
        }

        /// <summary>
        /// Stored as given, not derived from ValorPrincipal and TaxaDeCambioInicial inside this
        /// class: for principal 1000 at rate 5.2, the value 5200 appears only if the caller assigns
        /// it.
        /// </summary>
        [Column]
        public decimal ValorPrincipalAoCambioInicial {
            get { return _ValorPrincipalAoCambioInicial; }
            set {
                if (!decimal.Equals(_ValorPrincipalAoCambioInicial, value)) {
                    _ValorPrincipalAoCambioInicial = value;
                    SendPropertyChanged("ValorPrincipalAoCambioInicial");
                }
            }
        }

        [Column]
        public decimal ValorDosJurosAoCambioInicial {
            get { return _ValorDosJurosAoCambioInicial; }
            set {
                if (!decimal.Equals(_ValorDosJurosAoCambioInicial, value)) {
                    _ValorDosJurosAoCambioInicial = value;
                    SendPropertyChanged("ValorDosJurosAoCambioInicial");
                }
            }
        }

        /// <summary>
        /// The initial-rate total is likewise independent of the principal and interest amounts at
        /// the initial rate; this class keeps no sum between them.
        /// </summary>
        [Column]
        public decimal ValorTotalAoCambioInicial {
            get { return _ValorTotalAoCambioInicial; }
            set {
                if (!decimal.Equals(_ValorTotalAoCambioInicial, value)) {
                    _ValorTotalAoCambioInicial = value;
                    SendPropertyChanged("ValorTotalAoCambioInicial");
                }
            }
        }

        [Column]
        public decimal ValorPrincipalAoCambioFinal {
            get { return _ValorPrincipalAoCambioFinal; }
            set {
                if (!decimal.Equals(_ValorPrincipalAoCambioFinal, value)) {
                    _ValorPrincipalAoCambioFinal = value;
                    SendPropertyChanged("ValorPrincipalAoCambioFinal");
                }
            }
        }

        [Column]
        public decimal ValorDosJurosAoCambioFinal {
            get { return _ValorDosJurosAoCambioFinal; }
            set {
                if (!decimal.Equals(_ValorDosJurosAoCambioFinal, value)) {
                    _ValorDosJurosAoCambioFinal = value;
                    SendPropertyChanged("ValorDosJurosAoCambioFinal");
                }
            }
        }

        /// <summary>
        /// Each of the three final-rate amounts notifies on its own, so setting all three raises up
        /// to three notifications, one per changed value.
        /// </summary>
        [Column]
        public decimal ValorTotalAoCambioFinal {
            get { return _ValorTotalAoCambioFinal; }
            set {
                if (!decimal.Equals(_ValorTotalAoCambioFinal, value)) {
                    _ValorTotalAoCambioFinal = value;
                    SendPropertyChanged("ValorTotalAoCambioFinal");
                }
            }
        }

        /// <summary>
        /// Variation values are stored, not calculated from the initial and final amounts. A
        /// variation such as the 100 between 5200 and 5300 is present only after the caller sets
        /// it.
        /// </summary>
        [Column]
        public decimal ValorDaVariacaoCambialDoPrincipal {
            get { return _ValorDaVariacaoCambialDoPrincipal; }
            set {
                if (!decimal.Equals(_ValorDaVariacaoCambialDoPrincipal, value)) {
                    _ValorDaVariacaoCambialDoPrincipal = value;
                    SendPropertyChanged("ValorDaVariacaoCambialDoPrincipal");
                }
            }
        }

        [Column]
        public decimal ValorDaVariacaoCambialDosJuros {
            get { return _ValorDaVariacaoCambialDosJuros; }
            set {
                if (!decimal.Equals(_ValorDaVariacaoCambialDosJuros, value)) {
                    _ValorDaVariacaoCambialDosJuros = value;
                    SendPropertyChanged("ValorDaVariacaoCambialDosJuros");
                }
            }
        }

        [Column]
        public decimal ValorDaVariacaoCambialTotal {
            get { return _ValorDaVariacaoCambialTotal; }
            set {
                if (!decimal.Equals(_ValorDaVariacaoCambialTotal, value)) {
                    _ValorDaVariacaoCambialTotal = value;
                    SendPropertyChanged("ValorDaVariacaoCambialTotal");
                }
            }
        }

        /// <summary>
        /// Non-nullable int, so an entity whose situation was never set carries 0 into an insert.
        /// </summary>
        [Column]
        public int IdSituacaoDoCambio {
            get { return _IdSituacaoDoCambio; }
            set {
                if (_IdSituacaoDoCambio != value) {
                    _IdSituacaoDoCambio = value;
                    SendPropertyChanged("IdSituacaoDoCambio");
                }
            }
        }
    }
}
