using System;
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table Talhao; the properties without [Column] are filled by the DAOs from joined tables.</summary>
    [Table(Name = "Talhao")]
    public class Talhao : Domain.entity.BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public decimal AreaUtil { get; set; }
        [Column] public string Codigo { get; set; }
        [Column] public int IdAnoAgricola { get; set; }
        [Column] public int IdFazenda { get; set; }
        [Column] public string Nome { get; set; }
    }
}
