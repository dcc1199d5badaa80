/*
 * Maps a document-template row for LINQ to SQL with a name, a text body and a document type. Each
 * value is written only when it differs from the current one and is announced to the base class
 * before and after the write.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table ModeloDeDocumento: a text template of a kind of document.</summary>
    [Table(Name = "ModeloDeDocumento")]
    public class ModeloDeDocumentoEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private string _nome;
        private string _texto;
        private string _tipoDeDocumento;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public string Nome { get => _nome; set { if (!Equals(_nome, value)) { SendPropertyChanging(); _nome = value; OnPropertyChanged(nameof(Nome)); } } }
        /// <summary>
        /// An equal body held in another string instance is compared character by character but
        /// sends no notice.
        /// </summary>
        [Column] public string Texto { get => _texto; set { if (!Equals(_texto, value)) { SendPropertyChanging(); _texto = value; OnPropertyChanged(nameof(Texto)); } } }
        /// <summary>
        /// The type is free text here; no set of allowed values is checked.
        /// </summary>
        [Column] public string TipoDeDocumento { get => _tipoDeDocumento; set { if (!Equals(_tipoDeDocumento, value)) { SendPropertyChanging(); _tipoDeDocumento = value; OnPropertyChanged(nameof(TipoDeDocumento)); } } }
    }
}
