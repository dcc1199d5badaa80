/*
 * Maps a currency row for LINQ to SQL with a name and a symbol. Setters ignore equal values and
 * otherwise notify the base class around the write. Id is filled by the database, and TimeStamp
 * serves as the version for concurrency checks.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table Moeda: a currency.</summary>
    [Table(Name = "Moeda")]
    public class MoedaEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private string _nome;
        private string _simbolo;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public string Nome { get => _nome; set { if (!Equals(_nome, value)) { SendPropertyChanging(); _nome = value; OnPropertyChanged(nameof(Nome)); } } }
        /// <summary>
        /// The symbol is compared ordinally, so a change of case alone is still a change.
        /// </summary>
        [Column] public string Simbolo { get => _simbolo; set { if (!Equals(_simbolo, value)) { SendPropertyChanging(); _simbolo = value; OnPropertyChanged(nameof(Simbolo)); } } }
    }
}
