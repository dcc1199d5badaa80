/*
 * Maps a row of the Equivalencia table through LINQ to SQL: a database-generated key, a
 * row-version column and four string columns, Dominio, Variavel, ValorOriginal and
 * ValorEquivalente. Each setter stores the value and calls SendPropertyChanged only when the new
 * value differs from the field. Nothing in the class checks the strings, so null, empty and
 * repeated values are all accepted as given.
 */
using Domain.entity;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity {
    [Table(Name = "Equivalencia")]
    public class EquivalenciaEntity : BasicEntity {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _IdEquivalencia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private byte[] _timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _Dominio;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _Variavel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _ValorOriginal;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _ValorEquivalente;

        /// <summary>
        /// Key set by the database on insert and written back after the save; a value assigned
        /// before saving is not sent.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id {
            get => _IdEquivalencia;
            set {
                if (_IdEquivalencia != value) {
                    _IdEquivalencia = value;
                    SendPropertyChanged("Id");
                }
            }
        }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp {
            get => _timeStamp;
            set {
                // Row-version column used by LINQ to SQL for concurrency checks; array Equals
                // compares references, not bytes.
                if (!Equals(_timeStamp, value)) {
                    _timeStamp = value;
                    SendPropertyChanged("TimeStamp");
                }
            }
        }

        [Column]
        public string Dominio {
            get { return _Dominio; }
            set {
                // string.Equals is ordinal and case-sensitive, so changing "Sim" to "sim" stores
                // the new text and notifies, while null over null does nothing.
                if (!string.Equals(_Dominio, value)) {
                    _Dominio = value;
                    SendPropertyChanged("Dominio");
                }
            }
        }

        [Column]
        public string Variavel {
            get { return _Variavel; }
            set {
                if (!string.Equals(_Variavel, value)) {
                    _Variavel = value;
                    SendPropertyChanged("Variavel");
                }
            }
        }

        [Column]
        public string ValorOriginal {
            get { return _ValorOriginal; }
            set {
                if (!string.Equals(_ValorOriginal, value)) {
                    _ValorOriginal = value;
                    SendPropertyChanged("ValorOriginal");
                }
            }
        }

        [Column]
        public string ValorEquivalente {
            get { return _ValorEquivalente; }
            set {
                // Same comparison as the other strings: an empty string and null differ, so
                // replacing null with an empty string notifies.
                if (!string.Equals(_ValorEquivalente, value)) {
                    _ValorEquivalente = value;
                    SendPropertyChanged("ValorEquivalente");
                }
            }
        }
    }
}
