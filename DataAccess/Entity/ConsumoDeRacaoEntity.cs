/*
 * Maps ConsumoDeRacao rows for LINQ to SQL, holding the ids of an agricultural year, a cost
 * centre, a stock item and a storage place, plus a reference date, a number of animals, a
 * per-animal consumption and a quantity. Nothing here ties Quantidade to NumeroDeAnimais times
 * ConsumoPorAnimal; each setter stores its value as given. Setters skip unchanged values and
 * otherwise notify before and after storing.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table ConsumoDeRacao: the feed consumed in a cost centre on a date.</summary>
    [Table(Name = "ConsumoDeRacao")]
    public class ConsumoDeRacaoEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private decimal _consumoPorAnimal;
        private DateTime _dataDeReferencia;
        private int _idAnoAgricola;
        private int _idCentroDeCusto;
        private int _idItemDeEstoque;
        private int _idLocalDeArmazenagem;
        private int _numeroDeAnimais;
        private decimal _quantidade;

        /// <summary>
        /// IsDbGenerated means the database assigns Id on insert and LINQ to SQL reads it back.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        /// <summary>
        /// The version column lets LINQ to SQL spot a row changed elsewhere since it was read. The
        /// setter compares the arrays by reference.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        /// <summary>
        /// Decimal equality ignores trailing zeros, so setting 0.50 over 0.5 raises nothing.
        /// </summary>
        [Column] public decimal ConsumoPorAnimal { get => _consumoPorAnimal; set { if (!Equals(_consumoPorAnimal, value)) { SendPropertyChanging(); _consumoPorAnimal = value; OnPropertyChanged(nameof(ConsumoPorAnimal)); } } }
        [Column] public DateTime DataDeReferencia { get => _dataDeReferencia; set { if (!Equals(_dataDeReferencia, value)) { SendPropertyChanging(); _dataDeReferencia = value; OnPropertyChanged(nameof(DataDeReferencia)); } } }
        [Column] public int IdAnoAgricola { get => _idAnoAgricola; set { if (!Equals(_idAnoAgricola, value)) { SendPropertyChanging(); _idAnoAgricola = value; OnPropertyChanged(nameof(IdAnoAgricola)); } } }
        [Column] public int IdCentroDeCusto { get => _idCentroDeCusto; set { if (!Equals(_idCentroDeCusto, value)) { SendPropertyChanging(); _idCentroDeCusto = value; OnPropertyChanged(nameof(IdCentroDeCusto)); } } }
        [Column] public int IdItemDeEstoque { get => _idItemDeEstoque; set { if (!Equals(_idItemDeEstoque, value)) { SendPropertyChanging(); _idItemDeEstoque = value; OnPropertyChanged(nameof(IdItemDeEstoque)); } } }
        [Column] public int IdLocalDeArmazenagem { get => _idLocalDeArmazenagem; set { if (!Equals(_idLocalDeArmazenagem, value)) { SendPropertyChanging(); _idLocalDeArmazenagem = value; OnPropertyChanged(nameof(IdLocalDeArmazenagem)); } } }
        /// <summary>
        /// This is a plain int, so a new entity starts at 0 animals until the value is set.
        /// </summary>
        [Column] public int NumeroDeAnimais { get => _numeroDeAnimais; set { if (!Equals(_numeroDeAnimais, value)) { SendPropertyChanging(); _numeroDeAnimais = value; OnPropertyChanged(nameof(NumeroDeAnimais)); } } }
        [Column] public decimal Quantidade { get => _quantidade; set { if (!Equals(_quantidade, value)) { SendPropertyChanging(); _quantidade = value; OnPropertyChanged(nameof(Quantidade)); } } }
    }
}
