/*
 * Maps one purchase-order item row for LINQ to SQL. Each column setter ignores a value equal to
 * the current one. Otherwise it calls the base SendPropertyChanging before writing the field and
 * OnPropertyChanged after it.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table ItemDeOrdemDeCompra: an item of a purchase order.</summary>
    [Table(Name = "ItemDeOrdemDeCompra")]
    public class ItemDeOrdemDeCompraEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private int? _idUnidadeDeMedida;
        private decimal _quantidade;
        private int _idOrdem;
        private int _idItemDeEstoque;
        private decimal _precoUnitario;

        /// <summary>
        /// The database assigns Id on insert, so a new instance holds 0 until it is saved. Its
        /// notice uses the base constant ID_PROPERTY_ENTITY rather than nameof.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        /// <summary>
        /// This is the version column for LINQ to SQL's concurrency check. Equals on arrays
        /// compares references, so assigning a new array with the same bytes still fires both
        /// notices.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public int? IdUnidadeDeMedida { get => _idUnidadeDeMedida; set { if (!Equals(_idUnidadeDeMedida, value)) { SendPropertyChanging(); _idUnidadeDeMedida = value; OnPropertyChanged(nameof(IdUnidadeDeMedida)); } } }
        /// <summary>
        /// Decimal equality ignores scale. With 2.5 stored, assigning 2.50 counts as unchanged, so
        /// the field keeps 2.5 and no notice is sent.
        /// </summary>
        [Column] public decimal Quantidade { get => _quantidade; set { if (!Equals(_quantidade, value)) { SendPropertyChanging(); _quantidade = value; OnPropertyChanged(nameof(Quantidade)); } } }
        [Column] public int IdOrdem { get => _idOrdem; set { if (!Equals(_idOrdem, value)) { SendPropertyChanging(); _idOrdem = value; OnPropertyChanged(nameof(IdOrdem)); } } }
        [Column] public int IdItemDeEstoque { get => _idItemDeEstoque; set { if (!Equals(_idItemDeEstoque, value)) { SendPropertyChanging(); _idItemDeEstoque = value; OnPropertyChanged(nameof(IdItemDeEstoque)); } } }
        [Column] public decimal PrecoUnitario { get => _precoUnitario; set { if (!Equals(_precoUnitario, value)) { SendPropertyChanging(); _precoUnitario = value; OnPropertyChanged(nameof(PrecoUnitario)); } } }
    }
}
