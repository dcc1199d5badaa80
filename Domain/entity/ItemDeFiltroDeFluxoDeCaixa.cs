using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table ItemDeFiltroDeFluxoDeCaixa: an object (Classe: EMPRESA, UNIDADE_DE_NEGOCIO,
    /// CONTA_CORRENTE; IdObjeto) ticked in a saved cash-flow filter.</summary>
    [Table(Name = "ItemDeFiltroDeFluxoDeCaixa")]
    public class ItemDeFiltroDeFluxoDeCaixa : Domain.entity.BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public string Classe { get; set; }
        [Column] public int IdFiltro { get; set; }
        [Column] public int IdObjeto { get; set; }
    }
}
