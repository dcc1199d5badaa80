using System.Data.Linq.Mapping;

namespace DataTransfer.Proxy
{
    /// <summary>LINQ to SQL mapping of the table ExportacaoDeNotasFiscaisDeServicos (an export of a company's service invoices), as ExportacaoDeNotasFiscaisDeServicosDAO reads it; NomeDaEmpresa is filled from the joined company.</summary>
    [Table(Name = "ExportacaoDeNotasFiscaisDeServicos")]
    public class ExportacaoDeNotasFiscaisDeServicos : Domain.entity.BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public int IdEmpresa { get; set; }

        public string NomeDaEmpresa { get; set; }
    }
}
