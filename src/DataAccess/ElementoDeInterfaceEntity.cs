/*
 * Maps a row of the ElementoDeInterface table through LINQ to SQL, holding a database-generated
 * key, a row-version column, an optional parent id, a name and an availability flag. Each setter
 * stores the value and calls SendPropertyChanged only when it differs from the field.
 */
using Domain.entity;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity {
    [Table(Name = "ElementoDeInterface")]
    public class ElementoDeInterfaceEntity : BasicEntity {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _IdElementoDeInterface;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private byte[] _timeStamp;

        /// <summary>
        /// Nullable, so a row may have no value here; static Equals treats two nulls as equal and
        /// null against a number as a change.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int? _IdElementoPai;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _Nome;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _Disponivel;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id {
            get => _IdElementoDeInterface;
            set {
                if (_IdElementoDeInterface != value) {
                    _IdElementoDeInterface = value;
                    SendPropertyChanged("Id");
                }
            }
        }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp {
            get => _timeStamp;
            set {
                // Static Equals on arrays compares references, so a fresh array with identical
                // bytes still notifies.
                if (!Equals(_timeStamp, value)) {
                    _timeStamp = value;
                    SendPropertyChanged("TimeStamp");
                }
            }
        }

        [Column]
        public int? IdElementoPai {
            get { return _IdElementoPai; }
            set {
                if (!Equals(_IdElementoPai, value)) {
                    _IdElementoPai = value;
                    SendPropertyChanged("IdElementoPai");
                }
            }
        }

        [Column]
        public string Nome {
            get { return _Nome; }
            set {
                if (!string.Equals(_Nome, value)) {
                    _Nome = value;
                    SendPropertyChanged("Nome");
                }
            }
        }

        /// <summary>
        /// The column is smallint while the property is bool, so the mapping converts between the
        /// number and the flag when reading and writing.
        /// </summary>
        [Column(DbType = "smallint")]
        public bool Disponivel {
            get { return _Disponivel; }
            set {
                if (_Disponivel != value) {
                    _Disponivel = value;
                    SendPropertyChanged("Disponivel");
                }
            }
        }
    }
}
