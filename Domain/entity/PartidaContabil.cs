/*
 * Maps one accounting entry line for LINQ to SQL. It ties to a posting by IdLancamento and to an
 * account, company and counterparty, with optional cost center, business unit, rural property and
 * link. It holds a value, an optional quantity, a nature and a flag. Four names for the account
 * and counterparty live in memory only. BOChanged forwards every property change of a sender to
 * PropertyCopier.Copia, with this entry as the target.
 */
using System;
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table PartidaContabil; the properties without [Column] are filled by the DAOs from joined tables.</summary>
    [Table(Name = "PartidaContabil")]
    public class PartidaContabil : Domain.entity.BasicEntity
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

        [Column] public DateTime DataReferencia { get; set; }
        [Column] public string Historico { get; set; }
        [Column] public int? IdCentroDeCusto { get; set; }
        [Column] public int IdClienteFornecedor { get; set; }
        [Column] public int IdContaContabil { get; set; }
        [Column] public int IdEmpresa { get; set; }
        [Column] public int? IdImovelRural { get; set; }
        [Column] public int IdLancamento { get; set; }
        [Column] public int? IdUnidadeDeNegocio { get; set; }
        [Column] public int? IdVinculo { get; set; }
        [Column] public bool IsPrevisao { get; set; }
        [Column] public string Natureza { get; set; }
        [Column] public decimal? Quantidade { get; set; }
        [Column] public string TipoDeVinculo { get; set; }
        /// <summary>
        /// Valor and Natureza are stored as given; this class neither derives a sign from Natureza
        /// nor checks one against it.
        /// </summary>
        [Column] public decimal Valor { get; set; }

        /// <summary>
        /// These four names have no [Column], so LINQ to SQL never loads or saves them.
        /// </summary>
        public string CodigoReduzidoDaContaContabil { get; set; }
        public string ClassificacaoDaContaContabil { get; set; }
        public string NomeDaContaContabil { get; set; }
        public string NomeDoClienteFornecedor { get; set; }
        /// <summary>
        /// No property name is filtered and no target name is passed, so each change the sender
        /// raises goes to Copia.
        /// </summary>
        public void BOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) => PropertyCopier.Copia(sender, e, this);
    }
}
