/*
 * Maps a table row to properties. Id and TimeStamp override the base entity's and raise change
 * notices, while the other columns are plain auto-properties that notify nobody.
 */
using System;
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table Romaneio; the properties without [Column] are filled by the DAOs from joined tables.</summary>
    [Table(Name = "Romaneio")]
    public class Romaneio : Domain.entity.BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;

        /// <summary>
        /// The database fills Id on insert. The setter raises ID_PROPERTY_ENTITY only when the
        /// value actually differs, so reassigning the same id notifies nobody.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        /// <summary>
        /// Equals on two arrays compares references, so assigning a new array with the same bytes
        /// still counts as a change and raises the notice.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public DateTime DataDaEntrada { get; set; }
        [Column] public string Finalidade { get; set; }
        [Column] public int IdAnoAgricola { get; set; }
        [Column] public int IdAutorizacaoDePagamentoDoFrete { get; set; }
        [Column] public int? IdFazenda { get; set; }
        [Column] public int IdItemDeEstoque { get; set; }
        [Column] public int? IdLavoura { get; set; }
        [Column] public int? IdLocalDestino { get; set; }
        [Column] public int? IdProdutor { get; set; }
        [Column] public string NomeDoLocalDeDestino { get; set; }
        [Column] public int PesoLiquidoFinalDestino { get; set; }
        [Column] public string TipoDeOrigem { get; set; }
        [Column] public string PlacaDoVeiculo1 { get; set; }
        [Column] public string NomeDoMotorista { get; set; }

        public string NomeDoProdutor { get; set; }
        public string NomeDoItemDeEstoque { get; set; }
    }
}
