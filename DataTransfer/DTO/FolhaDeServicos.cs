using System;
using System.Data.Linq.Mapping;

namespace DataTransfer.DTO
{
    /// <summary>LINQ to SQL mapping of the table FolhaDeServicos; the properties without [Column] are filled by the DAOs from joined tables.</summary>
    [Table(Name = "FolhaDeServicos")]
    public class FolhaDeServicos : Domain.entity.BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public DateTime DataDeAbertura { get; set; }
        [Column] public DateTime? DataDeReferenciaFinal { get; set; }
        [Column] public DateTime? DataDeVencimento { get; set; }
        [Column] public string DescricaoDosServicos { get; set; }
        [Column] public string DescricaoParaNF { get; set; }
        [Column] public int? IdCliente { get; set; }
        [Column] public int IdEmpresa { get; set; }
        [Column] public int? IdSacado { get; set; }
        [Column] public string Profissional { get; set; }
        [Column] public decimal ValorTotal { get; set; }
        [Column] public decimal ValorUnitario { get; set; }

        public System.Collections.Generic.List<Domain.entity.ItemDeFolhaDeServicos> Itens { get; set; }
        public string NomeDaUnidade { get; set; }
        public string NomeDaEmpresa { get; set; }
        /// <summary>The due date when the sheet sets none: the end of its reference period, else its opening date.</summary>
        public DateTime CalculaVencimento() => DataDeReferenciaFinal ?? DataDeAbertura;
    }
}
