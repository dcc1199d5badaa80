/*
 * Maps ClienteFornecedorCategoria rows for LINQ to SQL, linking a category id to an optional
 * customer/supplier id, and offers BOChanged as a handler for another object's PropertyChanged
 * events.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table ClienteFornecedorCategoria: a category given to a customer/supplier.</summary>
    [Table(Name = "ClienteFornecedorCategoria")]
    public class ClienteFornecedorCategoriaEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private int _idCategoria;
        private int? _idClienteFornecedor;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public int IdCategoria { get => _idCategoria; set { if (!Equals(_idCategoria, value)) { SendPropertyChanging(); _idCategoria = value; OnPropertyChanged(nameof(IdCategoria)); } } }
        /// <summary>
        /// IdClienteFornecedor is int?, so a row can hold a category with no customer/supplier.
        /// </summary>
        [Column] public int? IdClienteFornecedor { get => _idClienteFornecedor; set { if (!Equals(_idClienteFornecedor, value)) { SendPropertyChanging(); _idClienteFornecedor = value; OnPropertyChanged(nameof(IdClienteFornecedor)); } } }

        /// <summary>
        /// Has the signature of PropertyChangedEventHandler and passes the sender, the event
        /// arguments and this entity to PropertyCopier.Copia.
        /// </summary>
        public void BOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) => PropertyCopier.Copia(sender, e, this);
    }
}
