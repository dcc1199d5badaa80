/*
 * Maps one row of the DeterminacaoDeUmidade table to an object through LINQ to SQL attribute
 * mapping. The row has a database-generated key, a row-version column and ten data columns. Each
 * property setter compares the incoming value with its backing field and, only when they differ,
 * stores it and calls SendPropertyChanged with the property's name, so assigning an equal value
 * does nothing. The measurement columns are nullable decimals and the sample number is a nullable
 * int, so a row may leave any of them empty.
 */
using Domain.entity;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity {
    /// <summary>
    /// The Table name ties the class to its table, and column names come from the property names
    /// because no Column attribute here sets a Name.
    /// </summary>
    [Table(Name = "DeterminacaoDeUmidade")]
    public class DeterminacaoDeUmidadeEntity : BasicEntity {
        /// <summary>
        /// Backing fields are hidden from debugger variable windows, so only the properties show
        /// when inspecting an instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _IdDeterminacaoDeUmidade;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private byte[] _timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private System.DateTime _DataEHora;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _PlacaDoVeiculo;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _NumeroDoLote;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int? _NumeroDaAmostra;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _NomeDoProduto;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? _Umidade;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? _Temperatura;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? _PesoHectolitrico;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? _Impurezas;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal? _Avariados;

        /// <summary>
        /// The database assigns this key on insert, and LINQ to SQL writes it back after the save,
        /// so a value set before then is not the one the row receives.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id {
            get => _IdDeterminacaoDeUmidade;
            set {
                if (_IdDeterminacaoDeUmidade != value) {
                    _IdDeterminacaoDeUmidade = value;
                    SendPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Row-version column that LINQ to SQL uses to detect concurrent edits on update and
        /// refreshes after each save. Static Equals on arrays compares references, so a new array
        /// holding the same bytes still counts as a change.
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
        public System.DateTime DataEHora {
            get { return _DataEHora; }
            set {
                // DateTime equality compares ticks only, so a value with the same ticks but a
                // different Kind does not replace the stored one.
                if (!Equals(_DataEHora, value)) {
                    _DataEHora = value;
                    SendPropertyChanged("DataEHora");
                }
            }
        }

        [Column]
        public string PlacaDoVeiculo {
            get { return _PlacaDoVeiculo; }
            set {
                // Static string.Equals is ordinal, case-sensitive and accepts null: changing "abc"
                // to "ABC" notifies, while null over null does not.
                if (!string.Equals(_PlacaDoVeiculo, value)) {
                    _PlacaDoVeiculo = value;
                    SendPropertyChanged("PlacaDoVeiculo");
                }
            }
        }

        [Column]
        public string NumeroDoLote {
            get { return _NumeroDoLote; }
            set {
                if (!string.Equals(_NumeroDoLote, value)) {
                    _NumeroDoLote = value;
                    SendPropertyChanged("NumeroDoLote");
                }
            }
        }

        [Column]
        public int? NumeroDaAmostra {
            get { return _NumeroDaAmostra; }
            set {
                // Nullable comparison: null equals null, but null against 5 differs, so clearing
                // the sample number notifies.
                if (!Equals(_NumeroDaAmostra, value)) {
                    _NumeroDaAmostra = value;
                    SendPropertyChanged("NumeroDaAmostra");
                }
            }
        }

        [Column]
        public string NomeDoProduto {
            get { return _NomeDoProduto; }
            set {
                if (!string.Equals(_NomeDoProduto, value)) {
                    _NomeDoProduto = value;
                    SendPropertyChanged("NomeDoProduto");
                }
            }
        }

        [Column]
        public decimal? Umidade {
            get { return _Umidade; }
            set {
                // Decimal equality ignores scale, so setting 12.50 over 12.5 counts as no change
                // and the field keeps 12.5.
                if (!Equals(_Umidade, value)) {
                    _Umidade = value;
                    SendPropertyChanged("Umidade");
                }
            }
        }

        [Column]
        public decimal? Temperatura {
            get { return _Temperatura; }
            set {
                if (!Equals(_Temperatura, value)) {
                    _Temperatura = value;
                    SendPropertyChanged("Temperatura");
                }
            }
        }

        [Column]
        public decimal? PesoHectolitrico {
            get { return _PesoHectolitrico; }
            set {
                if (!Equals(_PesoHectolitrico, value)) {
                    _PesoHectolitrico = value;
                    SendPropertyChanged("PesoHectolitrico");
                }
            }
        }

        [Column]
        public decimal? Impurezas {
            get { return _Impurezas; }
            set {
                if (!Equals(_Impurezas, value)) {
                    _Impurezas = value;
                    SendPropertyChanged("Impurezas");
                }
            }
        }

        [Column]
        public decimal? Avariados {
            get { return _Avariados; }
            set {
                if (!Equals(_Avariados, value)) {
                    _Avariados = value;
                    SendPropertyChanged("Avariados");
                }
            }
        }
    }
}
