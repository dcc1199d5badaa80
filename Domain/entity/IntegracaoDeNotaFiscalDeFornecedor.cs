using System;
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table IntegracaoDeNotaFiscalDeFornecedor: the part (Valor) of a supplier invoice that an
    /// object (TipoDeIntegracao: "CONTA A PAGAR", "BAIXA DE ADIANTAMENTO", …; IdObjeto) takes over, within an invoice of the supplier (UidFatura).</summary>
    [Table(Name = "IntegracaoDeNotaFiscalDeFornecedor")]
    public class IntegracaoDeNotaFiscalDeFornecedor : Domain.entity.BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public DateTime Data { get; set; }
        [Column] public DateTime? DataVencimento { get; set; }
        [Column] public int IdNotaFiscal { get; set; }
        [Column] public int IdObjeto { get; set; }
        [Column] public string TipoDeIntegracao { get; set; }
        [Column] public Guid UidFatura { get; set; }
        [Column] public decimal Valor { get; set; }
        [Column] public decimal ValorDoObjeto { get; set; }
    }
}
