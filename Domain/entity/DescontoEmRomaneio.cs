/*
 * Maps one discount row of a romaneio for LINQ to SQL. Only the key and row version notify
 * changes, the rest are plain column properties, and NomeDoParametro lives in memory only.
 */
using System;
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table DescontoEmRomaneio; the properties without [Column] are filled by the DAOs from joined tables.</summary>
    [Table(Name = "DescontoEmRomaneio")]
    public class DescontoEmRomaneio : Domain.entity.BasicEntity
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

        [Column] public int IdRomaneio { get; set; }
        [Column] public int IdVariavel { get; set; }
        [Column] public bool IsDescontoFixado { get; set; }
        [Column] public decimal PercentagemDesconto { get; set; }
        [Column] public decimal PercentagemObservada { get; set; }
        [Column] public decimal PesoBase { get; set; }
        [Column] public decimal PesoDesconto { get; set; }
        [Column] public string Tipo { get; set; }

        /// <summary>
        /// Without [Column], this value is never read or written by LINQ to SQL.
        /// </summary>
        public string NomeDoParametro { get; set; }
    }
}
