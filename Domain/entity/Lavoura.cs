/*
 * Maps one crop field of a farming year for LINQ to SQL. It holds area, planting dates, seed and
 * yield figures, and links to farm, plot, culture, variety, cost center and business unit. Five
 * display names are kept in memory only. Only the key and row version raise change notifications,
 * and the other values are stored as given, with no computation between them.
 */
using System;
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table Lavoura; the properties without [Column] are filled by the DAOs from joined tables.</summary>
    [Table(Name = "Lavoura")]
    public class Lavoura : Domain.entity.BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;

        /// <summary>
        /// The database assigns the key on insert, and LINQ to SQL writes it back through this
        /// setter, raising the Id notification.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        /// <summary>
        /// Area, Producao and Produtividade are stored side by side and not derived from one
        /// another here, so changing one leaves the others as they were.
        /// </summary>
        [Column] public decimal Area { get; set; }
        [Column] public decimal CoeficienteDeAjuste { get; set; }
        /// <summary>
        /// The planting start, end and average dates are independent nullable values; nothing here
        /// checks that the start precedes the end or that DataMedia lies between them.
        /// </summary>
        [Column] public DateTime? DataDePlantioFinal { get; set; }
        [Column] public DateTime? DataDePlantioInicial { get; set; }
        [Column] public DateTime? DataMedia { get; set; }
        [Column] public decimal Germinacao { get; set; }
        [Column] public int IdAnoAgricola { get; set; }
        [Column] public int IdCentroDeCusto { get; set; }
        [Column] public int IdCultura { get; set; }
        [Column] public int IdFazenda { get; set; }
        /// <summary>
        /// IdTalhao and IdVariedade are nullable, so a field can be recorded without a plot or
        /// variety. Culture, farm, cost center and business unit are required ints.
        /// </summary>
        [Column] public int? IdTalhao { get; set; }
        [Column] public int IdUnidadeDeNegocio { get; set; }
        [Column] public int? IdVariedade { get; set; }
        [Column] public int? OrdemDePlantio { get; set; }
        [Column] public decimal PercentagemColhida { get; set; }
        [Column] public decimal Pms { get; set; }
        [Column] public decimal Populacao { get; set; }
        [Column] public decimal Producao { get; set; }
        [Column] public decimal Produtividade { get; set; }
        [Column] public decimal QuantidadeTotalDeSementes { get; set; }
        [Column] public decimal QuantidadeUnitariaDeSementes { get; set; }
        [Column] public string Safra { get; set; }
        [Column] public bool Situacao { get; set; }
        [Column] public int IdEmpresa { get; set; }
        [Column] public string TipoDeCultura { get; set; }

        /// <summary>
        /// The five names have no [Column], so LINQ to SQL never loads or saves them.
        /// </summary>
        public string NomeDaCultura { get; set; }
        public string NomeDaFazenda { get; set; }
        public string NomeDaUnidadeDeNegocio { get; set; }
        public string NomeDaVariedade { get; set; }
        public string NomeDoTalhao { get; set; }
    }
}
