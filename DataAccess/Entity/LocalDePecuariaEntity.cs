/*
 * Maps a livestock-place row for LINQ to SQL. Every column setter writes only on a real change and
 * surrounds the write with the base class's SendPropertyChanging and OnPropertyChanged. Notices
 * name the property via nameof, except Id and TimeStamp, which use base constants.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table LocalDePecuaria: a place (pen, pasture) where livestock is kept.</summary>
    [Table(Name = "LocalDePecuaria")]
    public class LocalDePecuariaEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private bool _ativo;
        private int? _capacidade;
        private int _idEmpresa;
        private int? _idItemDeEstoque;
        private int? _idUnidadeDeMedidaDaCapacidade;
        private int? _idUnidadeDeNegocio;
        private string _nome;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        /// <summary>
        /// Ativo is a plain bool, so a new instance starts as false until set.
        /// </summary>
        [Column] public bool Ativo { get => _ativo; set { if (!Equals(_ativo, value)) { SendPropertyChanging(); _ativo = value; OnPropertyChanged(nameof(Ativo)); } } }
        /// <summary>
        /// Capacity and its unit of measure are separate nullable columns. The setters do not tie
        /// them together, so one can be null while the other has a value.
        /// </summary>
        [Column] public int? Capacidade { get => _capacidade; set { if (!Equals(_capacidade, value)) { SendPropertyChanging(); _capacidade = value; OnPropertyChanged(nameof(Capacidade)); } } }
        /// <summary>
        /// The company link is required and defaults to 0, while business unit and stock item stay
        /// nullable.
        /// </summary>
        [Column] public int IdEmpresa { get => _idEmpresa; set { if (!Equals(_idEmpresa, value)) { SendPropertyChanging(); _idEmpresa = value; OnPropertyChanged(nameof(IdEmpresa)); } } }
        [Column] public int? IdItemDeEstoque { get => _idItemDeEstoque; set { if (!Equals(_idItemDeEstoque, value)) { SendPropertyChanging(); _idItemDeEstoque = value; OnPropertyChanged(nameof(IdItemDeEstoque)); } } }
        [Column] public int? IdUnidadeDeMedidaDaCapacidade { get => _idUnidadeDeMedidaDaCapacidade; set { if (!Equals(_idUnidadeDeMedidaDaCapacidade, value)) { SendPropertyChanging(); _idUnidadeDeMedidaDaCapacidade = value; OnPropertyChanged(nameof(IdUnidadeDeMedidaDaCapacidade)); } } }
        [Column] public int? IdUnidadeDeNegocio { get => _idUnidadeDeNegocio; set { if (!Equals(_idUnidadeDeNegocio, value)) { SendPropertyChanging(); _idUnidadeDeNegocio = value; OnPropertyChanged(nameof(IdUnidadeDeNegocio)); } } }
        /// <summary>
        /// Name comparison is ordinal, so a change only in letter case is still written and
        /// notified.
        /// </summary>
        [Column] public string Nome { get => _nome; set { if (!Equals(_nome, value)) { SendPropertyChanging(); _nome = value; OnPropertyChanged(nameof(Nome)); } } }
    }
}
