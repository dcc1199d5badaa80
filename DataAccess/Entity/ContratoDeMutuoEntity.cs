/*
 * Maps ContratoDeMutuo rows for LINQ to SQL through paired private fields and notifying properties
 * built on BasicEntity's SendPropertyChanging and OnPropertyChanged. Every Id* column here is a
 * plain int, so each one always holds a value, and an unset reference reads as 0 rather than null.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table ContratoDeMutuo: a loan contract between a lender and a borrower.</summary>
    [Table(Name = "ContratoDeMutuo")]
    public class ContratoDeMutuoEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private bool _ativo;
        private DateTime _data;
        private int _idCedente;
        private int _idContaContabilCedente;
        private int _idContaContabilFavorecido;
        private int _idContaCorrentePagamentos;
        private int _idFavorecido;
        private bool _permitePagamentos;

        /// <summary>
        /// Id is compared with != and reported under the base class's ID_PROPERTY_ENTITY constant
        /// instead of nameof(Id), so listeners keyed on property names must match that constant.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public bool Ativo { get => _ativo; set { if (!Equals(_ativo, value)) { SendPropertyChanging(); _ativo = value; OnPropertyChanged(nameof(Ativo)); } } }
        /// <summary>
        /// Equals on DateTime compares ticks and ignores Kind, so replacing a local time with a UTC
        /// time of the same ticks raises no notification.
        /// </summary>
        [Column] public DateTime Data { get => _data; set { if (!Equals(_data, value)) { SendPropertyChanging(); _data = value; OnPropertyChanged(nameof(Data)); } } }
        [Column] public int IdCedente { get => _idCedente; set { if (!Equals(_idCedente, value)) { SendPropertyChanging(); _idCedente = value; OnPropertyChanged(nameof(IdCedente)); } } }
        [Column] public int IdContaContabilCedente { get => _idContaContabilCedente; set { if (!Equals(_idContaContabilCedente, value)) { SendPropertyChanging(); _idContaContabilCedente = value; OnPropertyChanged(nameof(IdContaContabilCedente)); } } }
        [Column] public int IdContaContabilFavorecido { get => _idContaContabilFavorecido; set { if (!Equals(_idContaContabilFavorecido, value)) { SendPropertyChanging(); _idContaContabilFavorecido = value; OnPropertyChanged(nameof(IdContaContabilFavorecido)); } } }
        [Column] public int IdContaCorrentePagamentos { get => _idContaCorrentePagamentos; set { if (!Equals(_idContaCorrentePagamentos, value)) { SendPropertyChanging(); _idContaCorrentePagamentos = value; OnPropertyChanged(nameof(IdContaCorrentePagamentos)); } } }
        [Column] public int IdFavorecido { get => _idFavorecido; set { if (!Equals(_idFavorecido, value)) { SendPropertyChanging(); _idFavorecido = value; OnPropertyChanged(nameof(IdFavorecido)); } } }
        /// <summary>
        /// The setter only stores the flag. Nothing in this class ties PermitePagamentos to
        /// IdContaCorrentePagamentos or Ativo; each setter changes only its own field.
        /// </summary>
        [Column] public bool PermitePagamentos { get => _permitePagamentos; set { if (!Equals(_permitePagamentos, value)) { SendPropertyChanging(); _permitePagamentos = value; OnPropertyChanged(nameof(PermitePagamentos)); } } }
    }
}
