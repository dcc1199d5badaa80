/*
 * Maps a cost-centre row for LINQ to SQL with a generated key and a version column whose setters
 * notify on change. It also has mapped columns linking it to a unit, an origin record, and an
 * optional stock item and measurement unit.
 */
using System;
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table CentroDeCusto; the properties without [Column] are filled by the DAOs from joined tables.</summary>
    [Table(Name = "CentroDeCusto")]
    public class CentroDeCusto : Domain.entity.BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public bool Ativo { get; set; }
        /// <summary>
        /// Capacidade and QuantidadeProduzida are nullable ints, so null is distinct from 0.
        /// </summary>
        [Column] public int? Capacidade { get; set; }
        [Column] public int? IdItemDeEstoque { get; set; }
        [Column] public int IdOrigem { get; set; }
        [Column] public int IdUnidade { get; set; }
        [Column] public int? IdUnidadeDeMedida { get; set; }
        [Column] public string Nome { get; set; }
        [Column] public string Origem { get; set; }
        [Column] public string Periodo { get; set; }
        [Column] public int? QuantidadeProduzida { get; set; }
        [Column] public string Tipo { get; set; }

        /// <summary>
        /// These three display names are not mapped, so LINQ to SQL leaves them null on a plain
        /// load and never writes them.
        /// </summary>
        public string AbreviaturaDaUnidadeDeMedidaDoProduto { get; set; }
        public string NomeDaUnidade { get; set; }
        public string NomeDaUnidadeDeMedida { get; set; }
    }
}
