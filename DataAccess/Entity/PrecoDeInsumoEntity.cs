/*
 * Maps a PrecoDeInsumo row for LINQ to SQL: the unit price of a stock item (IdItemDeEstoque) in an
 * agricultural year (IdAnoAgricola) and a Safra, with a generated key and a version column.
 * Setters store a value and notify only when it differs from the current one, calling
 * SendPropertyChanging first and OnPropertyChanged after.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table PrecoDeInsumo: the unit price of an input in an agricultural year and crop.</summary>
    [Table(Name = "PrecoDeInsumo")]
    public class PrecoDeInsumoEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private int _idAnoAgricola;
        private int _idItemDeEstoque;
        private decimal _precoUnitario;
        private string _safra;

        /// <summary>
        /// Filled by the database on insert; 0 on an entity not yet saved.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        /// <summary>
        /// Used by LINQ to SQL for the concurrency check on update; array Equals is by reference,
        /// so any new array triggers notification.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public int IdAnoAgricola { get => _idAnoAgricola; set { if (!Equals(_idAnoAgricola, value)) { SendPropertyChanging(); _idAnoAgricola = value; OnPropertyChanged(nameof(IdAnoAgricola)); } } }
        [Column] public int IdItemDeEstoque { get => _idItemDeEstoque; set { if (!Equals(_idItemDeEstoque, value)) { SendPropertyChanging(); _idItemDeEstoque = value; OnPropertyChanged(nameof(IdItemDeEstoque)); } } }
        [Column] public decimal PrecoUnitario { get => _precoUnitario; set { if (!Equals(_precoUnitario, value)) { SendPropertyChanging(); _precoUnitario = value; OnPropertyChanged(nameof(PrecoUnitario)); } } }
        /// <summary>
        /// Equals on strings compares by value and accepts nulls, so setting the same text again
        /// raises no notification.
        /// </summary>
        [Column] public string Safra { get => _safra; set { if (!Equals(_safra, value)) { SendPropertyChanging(); _safra = value; OnPropertyChanged(nameof(Safra)); } } }
    }
}
