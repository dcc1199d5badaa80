/*
 * Maps a category row with a generated key, a version column and a name. The Id and TimeStamp
 * setters raise change notifications only when the value differs, and the byte array is compared
 * by reference.
 */
using System.Data.Linq.Mapping;

namespace Domain.entity
{
    /// <summary>LINQ to SQL mapping of the table CategoriaDeImobilizado: a named category of fixed assets.</summary>
    [Table(Name = "CategoriaDeImobilizado")]
    public class CategoriaDeImobilizado : Domain.entity.BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public string Nome { get; set; }
    }
}
