/*
 * Maps one row of CustoFabrilRacoes for LINQ to SQL: a cost value for a granja reference, a year
 * and a month, with a database-generated key and a concurrency version. Each setter updates its
 * field and notifies only on a real change.
 */
using System.Diagnostics;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.Entity
{
    [Table(Name = "CustoFabrilRacoes")] public class CustoFabrilRacoesEntity : Domain.entity.BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private byte[] _timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _idGranja;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _ano;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _mes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _valor;
        /// <summary>
        /// Id is filled by the database on insert and written back here by LINQ to SQL.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public override int Id { get { return _id; }
            set { if (_id != value) { _id = value; NotifyPropertyChanged(PropertyNames.Id); } }
        }
        [Column(IsVersion = true)] public override byte[] TimeStamp { get { return _timeStamp; }
            set { if (object.Equals(_timeStamp, value)==false) { _timeStamp = value; NotifyPropertyChanged(PropertyNames.TimeStamp); } }
        }
        [Column] public int IdGranja { get { return _idGranja; }
            set { if (_idGranja != value) { _idGranja = value; NotifyPropertyChanged(PropertyNames.IdGranja); } }
        }
        /// <summary>
        /// Stored as smallint although typed int, so Ano and Mes must fit -32768 to 32767 to be
        /// saved; the setters accept any int, for example 13 for Mes.
        /// </summary>
        [Column(DbType="smallint")] public int Ano { get { return _ano; }
            set { if (_ano != value) { _ano = value; NotifyPropertyChanged(PropertyNames.Ano); } }
        }
        [Column(DbType="smallint")] public int Mes { get { return _mes; }
            set { if (_mes != value) { _mes = value; NotifyPropertyChanged(PropertyNames.Mes); } }
        }
        /// <summary>
        /// Only a numerically different value notifies, because 10.0 and 10.00 compare equal.
        /// </summary>
        [Column] public decimal Valor { get { return _valor; }
            set { if (_valor.Equals(value)==false) { _valor = value; NotifyPropertyChanged(PropertyNames.Valor); } }
        }
    }
}
