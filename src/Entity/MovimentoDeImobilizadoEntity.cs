/*
 * Maps one row of the MovimentoDeImobilizado table for LINQ to SQL. A row records an item id, a
 * type id, a user id, an optional IdAnoAgricola, a movement date, an optional reference date and
 * an amount. Id and TimeStamp live in this class's own fields, and each setter calls
 * OnPropertyChanged only when the stored value actually changes.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "MovimentoDeImobilizado")]
    public class MovimentoDeImobilizadoEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private byte[] _timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _idItem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _idTipo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _idUsuario;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int? _idAnoAgricola;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private DateTime? _dataDeReferencia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private DateTime _dataDoMovimento;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private decimal _valor;

        /// <summary>
        /// The database assigns the key on insert, and the value is written back through this
        /// setter.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get => _id;
            set { if (_id != value) { _id = value; OnPropertyChanged("Id"); } }
        }

        /// <summary>
        /// This is the version column for LINQ to SQL concurrency checks. The comparison is by
        /// array reference, so a new array with equal content still notifies.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get => _timeStamp;
            set { if (!object.Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged("TimeStamp"); } }
        }

        [Column]
        public int IdItem
        {
            get => _idItem;
            set { if (_idItem != value) { _idItem = value; OnPropertyChanged("IdItem"); } }
        }

        [Column]
        public int IdTipo
        {
            get => _idTipo;
            set { if (_idTipo != value) { _idTipo = value; OnPropertyChanged("IdTipo"); } }
        }

        [Column]
        public int IdUsuario
        {
            get => _idUsuario;
            set { if (_idUsuario != value) { _idUsuario = value; OnPropertyChanged("IdUsuario"); } }
        }

        [Column]
        public int? IdAnoAgricola
        {
            get => _idAnoAgricola;
            set { if (!Nullable.Equals(_idAnoAgricola, value)) { _idAnoAgricola = value; OnPropertyChanged("IdAnoAgricola"); } }
        }

        [Column]
        public DateTime? DataDeReferencia
        {
            get => _dataDeReferencia;
            // With Nullable.Equals, setting null over null does nothing, while setting a date over
            // null is a change.
            set { if (!Nullable.Equals(_dataDeReferencia, value)) { _dataDeReferencia = value; OnPropertyChanged("DataDeReferencia"); } }
        }

        [Column]
        public DateTime DataDoMovimento
        {
            get => _dataDoMovimento;
            // DateTime.Equals compares ticks only and ignores Kind, so the same clock time with
            // Local instead of Unspecified kind does not notify.
            set { if (!DateTime.Equals(_dataDoMovimento, value)) { _dataDoMovimento = value; OnPropertyChanged("DataDoMovimento"); } }
        }

        [Column]
        public decimal Valor
        {
            get => _valor;
            // The amount is compared by numeric value, so 10m and 10.00m are equal and raise
            // nothing.
            set { if (!decimal.Equals(_valor, value)) { _valor = value; OnPropertyChanged("Valor"); } }
        }
    }
}
