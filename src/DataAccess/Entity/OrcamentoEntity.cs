/*
 * Maps the Orcamento table for LINQ to SQL: Numero, Versao, Titulo, a DataInicial/DataFinal pair
 * and Abrangencia, plus key and row version. Unlike entities that keep their own _id, Id and
 * TimeStamp here read and write BasicEntity's members. Their storage and any notification
 * therefore come from the base class. The remaining setters call OnPropertyChanged only when the
 * value really changes.
 */
using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "Orcamento")]
    public class OrcamentoEntity : BasicEntity
    {
        private int _numero;
        private int _versao;
        private string _titulo;
        private System.DateTime _dataInicial;
        private System.DateTime _dataFinal;
        private string _abrangencia;

        /// <summary>
        /// The override only adds the generated-key mapping. When LINQ to SQL writes the new key
        /// back after insert, the value goes straight to base.Id.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id { get => base.Id; set => base.Id = value; }
        /// <summary>
        /// Mapped as the row version LINQ to SQL checks on update. The bytes are held by the base
        /// class.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get => base.TimeStamp;
            set => base.TimeStamp = value;
        }

        /// <summary>
        /// Numero and Versao are separate columns with no range or pairing check in this class.
        /// </summary>
        [Column]
        public int Numero
        {
            get => _numero;
            set
            {
                if (_numero == value) return;
                _numero = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Numero)));
            }
        }

        [Column]
        public int Versao
        {
            get => _versao;
            set
            {
                if (_versao == value) return;
                _versao = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Versao)));
            }
        }

        /// <summary>
        /// The comparison is ordinal, so a change in letter case alone still raises a notification.
        /// </summary>
        [Column]
        public string Titulo
        {
            get => _titulo;
            set
            {
                if (string.Equals(_titulo, value, StringComparison.Ordinal)) return;
                _titulo = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Titulo)));
            }
        }

        /// <summary>
        /// DateTime.Equals compares ticks only, so replacing a value with one of the same ticks but
        /// a different Kind raises nothing. The setters never compare DataInicial with DataFinal,
        /// so either may be assigned first.
        /// </summary>
        [Column]
        public System.DateTime DataInicial
        {
            get => _dataInicial;
            set
            {
                if (System.DateTime.Equals(_dataInicial, value)) return;
                _dataInicial = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(DataInicial)));
            }
        }

        [Column]
        public System.DateTime DataFinal
        {
            get => _dataFinal;
            set
            {
                if (System.DateTime.Equals(_dataFinal, value)) return;
                _dataFinal = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(DataFinal)));
            }
        }

        /// <summary>
        /// Same ordinal rule as Titulo.
        /// </summary>
        [Column]
        public string Abrangencia
        {
            get => _abrangencia;
            set
            {
                if (string.Equals(_abrangencia, value, StringComparison.Ordinal)) return;
                _abrangencia = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Abrangencia)));
            }
        }
    }
}
