/*
 * Maps one stock movement row for LINQ to SQL and lets it take values from a business object. The
 * key and row version notify through the base class, the other columns are plain, and NomeDoItem
 * lives in memory only. BOChanged is a PropertyChanged handler that hands every change of its
 * sender to PropertyCopier.Copia, with this movement as the target.
 */
using System;
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table MovimentoDeEstoque; the properties without [Column] are filled by the DAOs from joined tables.</summary>
    [Table(Name = "MovimentoDeEstoque")]
    public class MovimentoDeEstoque : Domain.entity.BasicEntity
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

        [Column] public decimal CustoMedio { get; set; }
        [Column] public DateTime DataEHora { get; set; }
        [Column] public DateTime? DataReferencia { get; set; }
        [Column] public string Historico { get; set; }
        [Column] public int? IdAnoAgricola { get; set; }
        [Column] public int IdItem { get; set; }
        [Column] public int IdLocal { get; set; }
        [Column] public int IdOrigem { get; set; }
        [Column] public int? IdPesagem { get; set; }
        [Column] public int? IdUnidadeDeMedida { get; set; }
        [Column] public int? IdUnidadeDeVolume { get; set; }
        [Column] public int IdUsuario { get; set; }
        /// <summary>
        /// Multiplo, Quantidade, CustoMedio and Valor are each stored as given; nothing here
        /// computes Valor from the others.
        /// </summary>
        [Column] public decimal Multiplo { get; set; }
        /// <summary>
        /// Natureza and Origem are free strings, and this class enforces no set of allowed values.
        /// </summary>
        [Column] public string Natureza { get; set; }
        [Column] public decimal? NumeroDeVolumes { get; set; }
        [Column] public string NumeroDocumento { get; set; }
        [Column] public string NumeroDoLote { get; set; }
        [Column] public string Origem { get; set; }
        [Column] public decimal Quantidade { get; set; }
        [Column] public decimal Valor { get; set; }

        public string NomeDoItem { get; set; }
        /// <summary>
        /// It filters nothing and passes no target name, unlike ContaAReceber.BOChanged, so every
        /// property change of the sender reaches Copia with only the sender, the event and this.
        /// </summary>
        public void BOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) => PropertyCopier.Copia(sender, e, this);
    }
}
