using System;
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table TransacaoRealizada: the audit trail of what a user did (Transacao) on a screen (Tela)
    /// to a record (IdOrigem), from which computer, and how long it took.</summary>
    [Table(Name = "TransacaoRealizada")]
    public class TransacaoRealizada : Domain.entity.BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public DateTime DataEHora { get; set; }
        [Column] public string Descricao { get; set; }
        [Column] public int Duracao { get; set; }
        [Column] public int? IdOrigem { get; set; }
        [Column] public string Ip { get; set; }
        [Column] public string NomeDoComputador { get; set; }
        [Column] public string NomeDoUsuario { get; set; }
        [Column] public string Tela { get; set; }
        [Column] public string Transacao { get; set; }
    }
}
