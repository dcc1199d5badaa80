/*
 * Maps ConciliacaoDeSaldo rows for LINQ to SQL: a checking account id, a user id, an optional date
 * and a decimal balance. Setters skip unchanged values and otherwise notify before and after
 * storing.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table ConciliacaoDeSaldo: a checking account's balance reconciled on a date.</summary>
    [Table(Name = "ConciliacaoDeSaldo")]
    public class ConciliacaoDeSaldoEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private DateTime? _data;
        private int _idContaCorrente;
        private int _idUsuario;
        private decimal _saldo;

        /// <summary>
        /// IsDbGenerated lets the database assign Id on insert, and LINQ to SQL reads it back after
        /// SubmitChanges.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        /// <summary>
        /// Data is DateTime?, so a row can exist without a date.
        /// </summary>
        [Column] public DateTime? Data { get => _data; set { if (!Equals(_data, value)) { SendPropertyChanging(); _data = value; OnPropertyChanged(nameof(Data)); } } }
        [Column] public int IdContaCorrente { get => _idContaCorrente; set { if (!Equals(_idContaCorrente, value)) { SendPropertyChanging(); _idContaCorrente = value; OnPropertyChanged(nameof(IdContaCorrente)); } } }
        [Column] public int IdUsuario { get => _idUsuario; set { if (!Equals(_idUsuario, value)) { SendPropertyChanging(); _idUsuario = value; OnPropertyChanged(nameof(IdUsuario)); } } }
        /// <summary>
        /// Equals compares decimals by value, so setting 10.00 over a stored 10.0 changes nothing
        /// and raises no notification.
        /// </summary>
        [Column] public decimal Saldo { get => _saldo; set { if (!Equals(_saldo, value)) { SendPropertyChanging(); _saldo = value; OnPropertyChanged(nameof(Saldo)); } } }
    }
}
