/*
 * Maps a PrazoDePagamento row for LINQ to SQL: a number of days, the range it belongs to
 * (IdFaixa), the instalment number and its percentage, plus a database-generated key and a version
 * column. Each setter writes only when the value really differs. It then calls
 * SendPropertyChanging before storing the field and OnPropertyChanged after, so listeners see the
 * change in that order.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    /// <summary>Mapping of the table PrazoDePagamento: an instalment (days, share) of a range of payment terms.</summary>
    [Table(Name = "PrazoDePagamento")]
    public class PrazoDePagamentoEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private int _diasDePrazo;
        private int _idFaixa;
        private int _numeroDaParcela;
        private decimal _percentagem;

        /// <summary>
        /// IsDbGenerated means the database assigns Id on insert, so a new entity carries 0 here
        /// until the row is saved.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => _id; set { if (_id != value) { SendPropertyChanging(); _id = value; OnPropertyChanged(ID_PROPERTY_ENTITY); } } }

        /// <summary>
        /// IsVersion makes LINQ to SQL check this value on updates and refresh it afterwards.
        /// Equals on two byte arrays compares references, so a new array with the same bytes still
        /// counts as a change.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => _timeStamp; set { if (!Equals(_timeStamp, value)) { SendPropertyChanging(); _timeStamp = value; OnPropertyChanged(TIMESTAMP_PROPERTY_ENTITY); } } }

        [Column] public int DiasDePrazo { get => _diasDePrazo; set { if (!Equals(_diasDePrazo, value)) { SendPropertyChanging(); _diasDePrazo = value; OnPropertyChanged(nameof(DiasDePrazo)); } } }
        [Column] public int IdFaixa { get => _idFaixa; set { if (!Equals(_idFaixa, value)) { SendPropertyChanging(); _idFaixa = value; OnPropertyChanged(nameof(IdFaixa)); } } }
        [Column] public int NumeroDaParcela { get => _numeroDaParcela; set { if (!Equals(_numeroDaParcela, value)) { SendPropertyChanging(); _numeroDaParcela = value; OnPropertyChanged(nameof(NumeroDaParcela)); } } }
        [Column] public decimal Percentagem { get => _percentagem; set { if (!Equals(_percentagem, value)) { SendPropertyChanging(); _percentagem = value; OnPropertyChanged(nameof(Percentagem)); } } }

        /// <summary>
        /// The signature fits PropertyChangedEventHandler, so it can be subscribed to another
        /// object's PropertyChanged. It passes the sender, the event and this entity to
        /// PropertyCopier.Copia.
        /// </summary>
        public void BOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) => PropertyCopier.Copia(sender, e, this);
    }
}
