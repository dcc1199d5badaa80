/*
 * Maps ConfirmacaoDeEntrega rows for LINQ to SQL: an invoice id, a delivery date and three
 * incoming document numbers held as text. Each setter leaves the entity untouched when the value
 * is unchanged and otherwise notifies before and after storing.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table ConfirmacaoDeEntrega: the customer's confirmation of a delivered invoice.</summary>
    [Table(Name = "ConfirmacaoDeEntrega")]
    public class ConfirmacaoDeEntregaEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private DateTime _dataDaEntrega;
        private int _idNota;
        private string _numeroNFEntrada;
        private string _numeroRomaneioEntrada;
        private string _numeroTicketEntrada;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        /// <summary>
        /// IsVersion makes LINQ to SQL compare this column on update and delete to detect
        /// concurrent changes.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        /// <summary>
        /// DataDaEntrega is a non-nullable DateTime, so a new entity holds default(DateTime) until
        /// it is set.
        /// </summary>
        [Column] public DateTime DataDaEntrega { get => _dataDaEntrega; set { if (!Equals(_dataDaEntrega, value)) { SendPropertyChanging(); _dataDaEntrega = value; OnPropertyChanged(nameof(DataDaEntrega)); } } }
        [Column] public int IdNota { get => _idNota; set { if (!Equals(_idNota, value)) { SendPropertyChanging(); _idNota = value; OnPropertyChanged(nameof(IdNota)); } } }
        /// <summary>
        /// Equals on strings is ordinal and case-sensitive, so changing only the letter case of a
        /// number counts as a change. Null and an empty string also count as different.
        /// </summary>
        [Column] public string NumeroNFEntrada { get => _numeroNFEntrada; set { if (!Equals(_numeroNFEntrada, value)) { SendPropertyChanging(); _numeroNFEntrada = value; OnPropertyChanged(nameof(NumeroNFEntrada)); } } }
        [Column] public string NumeroRomaneioEntrada { get => _numeroRomaneioEntrada; set { if (!Equals(_numeroRomaneioEntrada, value)) { SendPropertyChanging(); _numeroRomaneioEntrada = value; OnPropertyChanged(nameof(NumeroRomaneioEntrada)); } } }
        [Column] public string NumeroTicketEntrada { get => _numeroTicketEntrada; set { if (!Equals(_numeroTicketEntrada, value)) { SendPropertyChanging(); _numeroTicketEntrada = value; OnPropertyChanged(nameof(NumeroTicketEntrada)); } } }
    }
}
