using System.ComponentModel;
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table ParametroDeClassificacaoDeGraos: the discount (Desconto) that a variable of a grain
    /// classification table applies from a measure (Tolerancia) on.</summary>
    [Table(Name = "ParametroDeClassificacaoDeGraos")]
    public class ParametroDeClassificacaoDeGraos : Domain.entity.BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private int _idVariavel;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public decimal Desconto { get; set; }
        [Column] public int IdVariavel { get => _idVariavel; set { if (_idVariavel != value) { SendPropertyChanging(); _idVariavel = value; OnPropertyChanged(nameof(IdVariavel)); } } }
        [Column] public decimal Tolerancia { get; set; }

        /// <summary>Takes the variable's key from the business object once the variable is saved.</summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e) => PropertyCopier.Copia(sender, e, this);
    }
}
