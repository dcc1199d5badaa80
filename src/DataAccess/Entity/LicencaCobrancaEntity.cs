/*
 * Maps the LicencaCobranca table for LINQ to SQL, linking the Licenca text to IdContaCorrente.
 * Each setter stores a new value and raises OnPropertyChanged only when it differs from the stored
 * one.
 */
using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "LicencaCobranca")]
    public class LicencaCobrancaEntity : BasicEntity
    {
        private int _id;
        private byte[] _timeStamp;
        private int _idContaCorrente;
        private string _licenca;

        /// <summary>
        /// IsDbGenerated makes the database assign the key on insert. With no Storage member named,
        /// LINQ to SQL writes the new key back through this setter, so a change for Id is raised.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get => _id;
            set
            {
                if (_id == value) return;
                _id = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Id)));
            }
        }
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get => _timeStamp;
            set
            {
                // This is a reference comparison, so a fresh array with equal bytes is still
                // treated as a change.
                if (Equals(_timeStamp, value)) return;
                _timeStamp = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TimeStamp)));
            }
        }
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
        [Column]
        public string Licenca
        {
            get => _licenca;
            set
            {
                // Ordinal comparison: "x" to "X" notifies, null to null does not.
                if (string.Equals(_licenca, value, StringComparison.Ordinal)) return;
                _licenca = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Licenca)));
            }
        }
    }
}
