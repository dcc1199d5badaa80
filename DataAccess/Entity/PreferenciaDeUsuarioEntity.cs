/*
 * Maps a PreferenciaDeUsuario row for LINQ to SQL: one name/value pair stored as text for a user
 * (IdUsuario), with a generated key and a version column. Each setter notifies only when the new
 * value differs, calling SendPropertyChanging before the write and OnPropertyChanged after it.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table PreferenciaDeUsuario: a named setting of a user.</summary>
    [Table(Name = "PreferenciaDeUsuario")]
    public class PreferenciaDeUsuarioEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private int _idUsuario;
        private string _nomeDaVariavel;
        private string _valorDaVariavel;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public int IdUsuario { get => _idUsuario; set { if (!Equals(_idUsuario, value)) { SendPropertyChanging(); _idUsuario = value; OnPropertyChanged(nameof(IdUsuario)); } } }
        /// <summary>
        /// The setting's name; both name and value are plain strings, compared by value in the
        /// setter.
        /// </summary>
        [Column] public string NomeDaVariavel { get => _nomeDaVariavel; set { if (!Equals(_nomeDaVariavel, value)) { SendPropertyChanging(); _nomeDaVariavel = value; OnPropertyChanged(nameof(NomeDaVariavel)); } } }
        /// <summary>
        /// The value is kept as text whatever it represents, so readers must convert it themselves.
        /// </summary>
        [Column] public string ValorDaVariavel { get => _valorDaVariavel; set { if (!Equals(_valorDaVariavel, value)) { SendPropertyChanging(); _valorDaVariavel = value; OnPropertyChanged(nameof(ValorDaVariavel)); } } }
    }
}
