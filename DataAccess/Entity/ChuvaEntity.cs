/*
 * Maps one row of the Chuva table for LINQ to SQL, with a database-generated key, a version column
 * and three data columns. Each setter does nothing when the new value equals the stored one;
 * otherwise it calls SendPropertyChanging, stores the value, then calls OnPropertyChanged.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table Chuva: the rain read at a rain gauge on a day.</summary>
    [Table(Name = "Chuva")]
    public class ChuvaEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private DateTime _data;
        private int _idPluviometro;
        private int? _valor;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public DateTime Data { get => _data; set { if (!Equals(_data, value)) { SendPropertyChanging(); _data = value; OnPropertyChanged(nameof(Data)); } } }
        [Column] public int IdPluviometro { get => _idPluviometro; set { if (!Equals(_idPluviometro, value)) { SendPropertyChanging(); _idPluviometro = value; OnPropertyChanged(nameof(IdPluviometro)); } } }
        /// <summary>
        /// Valor is int?, so a reading can be stored as NULL. Equals treats two nulls as equal, so
        /// setting null twice raises nothing.
        /// </summary>
        [Column] public int? Valor { get => _valor; set { if (!Equals(_valor, value)) { SendPropertyChanging(); _valor = value; OnPropertyChanged(nameof(Valor)); } } }
    }
}
