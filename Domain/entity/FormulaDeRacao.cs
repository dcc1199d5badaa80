/*
 * Maps one versioned feed formula for LINQ to SQL. It holds the product, user, version number,
 * moist and dry corn percentages and three optional dates. The product and user names are carried
 * in memory only.
 */
using System;
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table FormulaDeRacao; the properties without [Column] are filled by the DAOs from joined tables.</summary>
    [Table(Name = "FormulaDeRacao")]
    public class FormulaDeRacao : Domain.entity.BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        /// <summary>
        /// The three dates are nullable and independent; nothing here orders activation,
        /// implantation and inactivation, or derives one from another.
        /// </summary>
        [Column] public DateTime? DataDaAtivacao { get; set; }
        [Column] public DateTime? DataDaImplantacao { get; set; }
        [Column] public DateTime? DataDaInativacao { get; set; }
        [Column] public int IdProduto { get; set; }
        [Column] public int IdUsuario { get; set; }
        [Column] public decimal PercentagemMilhoSeco { get; set; }
        [Column] public decimal PercentagemMilhoUmido { get; set; }
        /// <summary>
        /// Versao is a plain int with no increment logic here. It is separate from TimeStamp, which
        /// only LINQ to SQL maintains, for concurrency.
        /// </summary>
        [Column] public int Versao { get; set; }

        /// <summary>
        /// Neither name has a [Column], so LINQ to SQL never loads or saves them.
        /// </summary>
        public string NomeDoProduto { get; set; }
        public string NomeDoUsuario { get; set; }
    }
}
