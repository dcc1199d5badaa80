/*
 * Maps a row linking one herd movement to one supplier invoice for LINQ to SQL. Besides its own
 * database-generated key and version column, it holds only the two ids.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table MovimentoDeRebanhoNotaFiscalDeFornecedor: the link of a herd movement to a supplier's invoice.</summary>
    [Table(Name = "MovimentoDeRebanhoNotaFiscalDeFornecedor")]
    public class MovimentoDeRebanhoNotaFiscalDeFornecedorEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private int _idMovimento;
        private int _idNota;

        /// <summary>
        /// The link row has its own key rather than using the pair of ids as its key.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        /// <summary>
        /// Both ids are non-nullable and start at 0, and nothing in this class prevents two rows
        /// with the same pair.
        /// </summary>
        [Column] public int IdMovimento { get => _idMovimento; set { if (!Equals(_idMovimento, value)) { SendPropertyChanging(); _idMovimento = value; OnPropertyChanged(nameof(IdMovimento)); } } }
        [Column] public int IdNota { get => _idNota; set { if (!Equals(_idNota, value)) { SendPropertyChanging(); _idNota = value; OnPropertyChanged(nameof(IdNota)); } } }
    }
}
