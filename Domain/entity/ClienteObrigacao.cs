/*
 * Maps a client's obligation row: client and obligation keys, a starting month and year, a day, an
 * e-mail and an optional user. ObrigacaoBOChanged lets the entity follow a BO's change events for
 * its IdObrigacao.
 */
using System;
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table ClienteObrigacao; the properties without [Column] are filled by the DAOs from joined tables.</summary>
    [Table(Name = "ClienteObrigacao")]
    public class ClienteObrigacao : Domain.entity.BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public int AnoInicial { get; set; }
        [Column] public int Dia { get; set; }
        [Column] public string Email { get; set; }
        [Column] public int IdCliente { get; set; }
        [Column] public int IdObrigacao { get; set; }
        [Column] public int? IdUsuario { get; set; }
        [Column] public int MesInicial { get; set; }

        public string NomeDoCliente { get; set; }
        /// <summary>
        /// The signature matches PropertyChangedEventHandler. Only a change named "Id" passes, and
        /// then the sender, the event and this entity go to PropertyCopier.Copia with the target
        /// name "IdObrigacao".
        /// </summary>
        public void ObrigacaoBOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) { if (e.PropertyName == "Id") PropertyCopier.Copia(sender, e, this, "IdObrigacao"); }
    }
}
