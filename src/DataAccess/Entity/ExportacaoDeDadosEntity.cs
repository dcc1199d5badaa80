/*
 * Maps one row of ExportacaoDeDados for LINQ to SQL: a type string, the date and time of the run,
 * user and business unit references, a date range and a summary text, plus a generated key and a
 * concurrency version. Each setter writes its field and calls NotifyPropertyChanged only when the
 * value actually differs, so handlers see only real edits.
 */
using System.Diagnostics;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.Entity
{
    [Table(Name = "ExportacaoDeDados")] public class ExportacaoDeDadosEntity : Domain.entity.BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private byte[] _timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _tipo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private System.DateTime _dataEHora;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _idUsuario;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _idUnidadeDeNegocio;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private System.DateTime _dataInicial;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private System.DateTime _dataFinal;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _sumario;
        /// <summary>
        /// Holds the int default until insert; the database generates the key and LINQ to SQL
        /// stores it here.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public override int Id { get { return _id; }
            set { if (_id != value) { _id = value; NotifyPropertyChanged(PropertyNames.Id); } }
        }
        /// <summary>
        /// Version column checked by LINQ to SQL on update and delete; arrays are compared by
        /// reference, so a new array always notifies.
        /// </summary>
        [Column(IsVersion = true)] public override byte[] TimeStamp { get { return _timeStamp; }
            set { if (object.Equals(_timeStamp, value)==false) { _timeStamp = value; NotifyPropertyChanged(PropertyNames.TimeStamp); } }
        }
        [Column] public string Tipo { get { return _tipo; }
            // Ordinal, case-sensitive, null-safe comparison; changing only letter case still
            // notifies.
            set { if (string.Equals(_tipo, value)==false) { _tipo = value; NotifyPropertyChanged(PropertyNames.Tipo); } }
        }
        [Column] public System.DateTime DataEHora { get { return _dataEHora; }
            // DateTime.Equals compares ticks only, so a value that differs just in Kind (Utc vs
            // Local) is treated as unchanged and does not notify.
            set { if (_dataEHora.Equals(value)==false) { _dataEHora = value; NotifyPropertyChanged(PropertyNames.DataEHora); } }
        }
        [Column] public int IdUsuario { get { return _idUsuario; }
            set { if (_idUsuario != value) { _idUsuario = value; NotifyPropertyChanged(PropertyNames.IdUsuario); } }
        }
        [Column] public int IdUnidadeDeNegocio { get { return _idUnidadeDeNegocio; }
            set { if (_idUnidadeDeNegocio != value) { _idUnidadeDeNegocio = value; NotifyPropertyChanged(PropertyNames.IdUnidadeDeNegocio); } }
        }
        [Column] public System.DateTime DataInicial { get { return _dataInicial; }
            // DataInicial and DataFinal are stored independently; the setters do not require
            // DataInicial to be the earlier date.
            set { if (_dataInicial.Equals(value)==false) { _dataInicial = value; NotifyPropertyChanged(PropertyNames.DataInicial); } }
        }
        [Column] public System.DateTime DataFinal { get { return _dataFinal; }
            set { if (_dataFinal.Equals(value)==false) { _dataFinal = value; NotifyPropertyChanged(PropertyNames.DataFinal); } }
        }
        [Column] public string Sumario { get { return _sumario; }
            set { if (string.Equals(_sumario, value)==false) { _sumario = value; NotifyPropertyChanged(PropertyNames.Sumario); } }
        }
    }
}
