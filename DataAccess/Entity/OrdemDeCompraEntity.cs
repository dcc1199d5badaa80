/*
 * Maps a purchase-order header row for LINQ to SQL, holding company, currency and supplier ids
 * plus an optional drafting date. Each setter writes and notifies only when the value really
 * changes.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table OrdemDeCompra: a purchase order of a company, in a currency.</summary>
    [Table(Name = "OrdemDeCompra")]
    public class OrdemDeCompraEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private int _idEmpresa;
        private int _idMoeda;
        private int _idFornecedor;
        private DateTime? _dataDeElaboracao;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        /// <summary>
        /// Company, currency and supplier are required ints, so an unset order reads 0 for each
        /// rather than null.
        /// </summary>
        [Column] public int IdEmpresa { get => _idEmpresa; set { if (!Equals(_idEmpresa, value)) { SendPropertyChanging(); _idEmpresa = value; OnPropertyChanged(nameof(IdEmpresa)); } } }
        [Column] public int IdMoeda { get => _idMoeda; set { if (!Equals(_idMoeda, value)) { SendPropertyChanging(); _idMoeda = value; OnPropertyChanged(nameof(IdMoeda)); } } }
        [Column] public int IdFornecedor { get => _idFornecedor; set { if (!Equals(_idFornecedor, value)) { SendPropertyChanging(); _idFornecedor = value; OnPropertyChanged(nameof(IdFornecedor)); } } }
        /// <summary>
        /// For this nullable date, Equals treats null and null as equal. It treats two dates as
        /// equal when their ticks match, even if their Kind differs.
        /// </summary>
        [Column] public DateTime? DataDeElaboracao { get => _dataDeElaboracao; set { if (!Equals(_dataDeElaboracao, value)) { SendPropertyChanging(); _dataDeElaboracao = value; OnPropertyChanged(nameof(DataDeElaboracao)); } } }
    }
}
