/*
 * Maps the Id, TimeStamp and Nome columns of the ClienteFornecedor table for LINQ to SQL, so this
 * class reads and writes only those three columns.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>A customer, named in the trees of contracts: the customers and suppliers' table that ClienteFornecedorRepository saves.</summary>
    [Table(Name = "ClienteFornecedor")]
    public class ClienteEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private string _nome;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        /// <summary>
        /// IsVersion makes LINQ to SQL check this column on update and delete for concurrent
        /// changes. Equals on arrays compares references, so a new array with the same bytes still
        /// raises the notifications.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public string Nome { get => _nome; set { if (!Equals(_nome, value)) { SendPropertyChanging(); _nome = value; OnPropertyChanged(nameof(Nome)); } } }
    }
}
