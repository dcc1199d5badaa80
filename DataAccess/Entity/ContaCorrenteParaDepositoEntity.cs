/*
 * Maps ContaCorrenteParaDeposito rows for LINQ to SQL, pairing a company id with a checking
 * account id under a database-generated key and a version column.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table ContaCorrenteParaDeposito: the checking account a company takes deposits in.</summary>
    [Table(Name = "ContaCorrenteParaDeposito")]
    public class ContaCorrenteParaDepositoEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private int _idContaCorrente;
        private int _idEmpresa;

        /// <summary>
        /// The database assigns Id on insert.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        /// <summary>
        /// Both ids are plain int, so a new entity holds 0 in each until set. Equals compares them
        /// by value, so reassigning the same id raises no notification.
        /// </summary>
        [Column] public int IdContaCorrente { get => _idContaCorrente; set { if (!Equals(_idContaCorrente, value)) { SendPropertyChanging(); _idContaCorrente = value; OnPropertyChanged(nameof(IdContaCorrente)); } } }
        [Column] public int IdEmpresa { get => _idEmpresa; set { if (!Equals(_idEmpresa, value)) { SendPropertyChanging(); _idEmpresa = value; OnPropertyChanged(nameof(IdEmpresa)); } } }
    }
}
