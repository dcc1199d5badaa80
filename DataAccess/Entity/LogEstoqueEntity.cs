/*
 * Maps a stock-log row for LINQ to SQL, holding item, place and lot values with a reference date
 * and an optional recalculation date. Its setters skip equal values and otherwise notify the base
 * class before and after writing the field.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table LogEstoque: a stock movement of an item/place/lot still to be recalculated (DataRecalculo empty).</summary>
    [Table(Name = "LogEstoque")]
    public class LogEstoqueEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private DateTime? _dataRecalculo;
        private DateTime _dataReferencia;
        private int _idItem;
        private int _idLocal;
        private string _numeroDoLote;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        /// <summary>
        /// This column is nullable, so when a date is stored, clearing it back to null is a real
        /// change that fires both notices.
        /// </summary>
        [Column] public DateTime? DataRecalculo { get => _dataRecalculo; set { if (!Equals(_dataRecalculo, value)) { SendPropertyChanging(); _dataRecalculo = value; OnPropertyChanged(nameof(DataRecalculo)); } } }
        /// <summary>
        /// DateTime equality looks only at ticks. Assigning the same instant with a different Kind,
        /// say Utc instead of Local, is ignored and the stored Kind stays.
        /// </summary>
        [Column] public DateTime DataReferencia { get => _dataReferencia; set { if (!Equals(_dataReferencia, value)) { SendPropertyChanging(); _dataReferencia = value; OnPropertyChanged(nameof(DataReferencia)); } } }
        [Column] public int IdItem { get => _idItem; set { if (!Equals(_idItem, value)) { SendPropertyChanging(); _idItem = value; OnPropertyChanged(nameof(IdItem)); } } }
        [Column] public int IdLocal { get => _idLocal; set { if (!Equals(_idLocal, value)) { SendPropertyChanging(); _idLocal = value; OnPropertyChanged(nameof(IdLocal)); } } }
        /// <summary>
        /// The lot number is compared ordinally as a string, and null and empty are distinct
        /// values.
        /// </summary>
        [Column] public string NumeroDoLote { get => _numeroDoLote; set { if (!Equals(_numeroDoLote, value)) { SendPropertyChanging(); _numeroDoLote = value; OnPropertyChanged(nameof(NumeroDoLote)); } } }
    }
}
