using System;
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table ItemDeFolhaDeServicos; the properties without [Column] are filled by the DAOs from joined tables.</summary>
    [Table(Name = "ItemDeFolhaDeServicos")]
    public class ItemDeFolhaDeServicos : Domain.entity.BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public string DescricaoParaNF { get; set; }
        [Column] public int? IdCliente { get; set; }
        [Column] public int IdFolhaDeServicos { get; set; }
        [Column] public int? IdSacado { get; set; }
        [Column] public decimal Quantidade { get; set; }
        [Column] public decimal Valor { get; set; }
        [Column] public decimal ValorUnitario { get; set; }
        [Column] public int? IdUnidadeDeMedida { get; set; }
        [Column] public bool IsTotal { get; set; }

        public string NomeDaUnidade { get; set; }
        public string NomeDoCliente { get; set; }
        /// <summary>The due date of the item when its sheet sets none: the end of the reference period, else the opening date.</summary>
        public DateTime CalculaVencimento(DateTime? dataDeReferenciaFinal, DateTime dataDeAbertura) => dataDeReferenciaFinal ?? dataDeAbertura;
    }
}
