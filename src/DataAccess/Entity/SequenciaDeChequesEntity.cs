/*
 * Maps the SequenciaDeCheques table for LINQ to SQL: IdContaCorrente, DataDeRegistro and a
 * NumeroInicial/NumeroFinal pair. Id and TimeStamp defer to BasicEntity and only add their mapping
 * attributes. The other setters store a value and call OnPropertyChanged only when it differs from
 * the stored one.
 */
using System.ComponentModel;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "SequenciaDeCheques")]
    public class SequenciaDeChequesEntity : BasicEntity
    {
        private int _idContaCorrente;
        private System.DateTime _dataDeRegistro;
        private int _numeroInicial;
        private int _numeroFinal;

        /// <summary>
        /// The generated key that LINQ to SQL writes back after insert lands in base.Id.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => base.Id; set => base.Id = value; }
        /// <summary>
        /// The row version is kept by the base class and checked by LINQ to SQL on update.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp { get => base.TimeStamp; set => base.TimeStamp = value; }
        [Column]
        public int IdContaCorrente
        {
            get => _idContaCorrente;
            set
            {
                if (_idContaCorrente == value) return;
                _idContaCorrente = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IdContaCorrente)));
            }
        }
        /// <summary>
        /// The comparison uses ticks only, so changing just the Kind is not treated as a change.
        /// </summary>
        [Column]
        public System.DateTime DataDeRegistro
        {
            get => _dataDeRegistro;
            set
            {
                if (System.DateTime.Equals(_dataDeRegistro, value)) return;
                _dataDeRegistro = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(DataDeRegistro)));
            }
        }
        /// <summary>
        /// NumeroInicial and NumeroFinal are set independently and never compared with each other,
        /// so they may be assigned in either order.
        /// </summary>
        [Column]
        public int NumeroInicial
        {
            get => _numeroInicial;
            set
            {
                if (_numeroInicial == value) return;
                _numeroInicial = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(NumeroInicial)));
            }
        }
        [Column]
        public int NumeroFinal
        {
            get => _numeroFinal;
            set
            {
                if (_numeroFinal == value) return;
                _numeroFinal = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(NumeroFinal)));
            }
        }
    }
}
