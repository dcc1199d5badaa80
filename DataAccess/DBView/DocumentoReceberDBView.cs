using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.DBView
{
    /// <summary>Mapping of DocumentoReceber (a document to receive); nothing in src reads a column of it beyond its key.</summary>
    [Table(Name = "DocumentoReceber")]
    public class DocumentoReceberDBView : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

    }
}
