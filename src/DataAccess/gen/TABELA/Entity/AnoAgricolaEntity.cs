/*
 * Maps rows of the AnoAgricola table for LINQ to SQL: start and end years, an active flag, a
 * formatted year text and start and end dates. Every property follows one pattern: compare with
 * the private field, and only when the values differ, store the new one and call
 * NotifyPropertyChanged. No check here keeps AnoInicial at or below AnoFinal, or DataInicial
 * before DataFinal.
 */
using Domain.entity;
using System;
using System.Diagnostics;
using System.Data.Linq.Mapping;

namespace DataAccess.Entity
{
    /// <summary>
    /// Entidade que representa a tabela 'AnoAgricola' do banco de dados.
    /// </summary>
    [Table(Name = "AnoAgricola")]
    public class AnoAgricolaEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _anoInicial;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _anoFinal;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _ativo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _anoFormatado;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _dataInicial;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _dataFinal;

        #region Propriedades

        /// <summary>
        /// Key generated by the database, read back into this property after an insert is
        /// submitted.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    NotifyPropertyChanged(PropertyNames.Id);
                }
            }
        }

        /// <summary>
        /// Version column; LINQ to SQL compares its value on update and delete to detect a
        /// concurrent change.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return _timeStamp; }
            set
            {
                // Reference comparison, so a fresh array with identical bytes still notifies.
                if (!object.Equals(_timeStamp, value))
                {
                    _timeStamp = value;
                    NotifyPropertyChanged(PropertyNames.TimeStamp);
                }
            }
        }

        [Column]
        public int AnoInicial
        {
            get { return _anoInicial; }
            set
            {
                if (_anoInicial != value)
                {
                    _anoInicial = value;
                    NotifyPropertyChanged(PropertyNames.AnoInicial);
                }
            }
        }

        [Column]
        public int AnoFinal
        {
            get { return _anoFinal; }
            set
            {
                if (_anoFinal != value)
                {
                    _anoFinal = value;
                    NotifyPropertyChanged(PropertyNames.AnoFinal);
                }
            }
        }

        /// <summary>
        /// The property is bool but the column is declared as int, so LINQ to SQL converts between
        /// the two types when it reads and writes this column.
        /// </summary>
        [Column(DbType = "int")]
        public bool Ativo
        {
            get { return _ativo; }
            set
            {
                if (_ativo != value)
                {
                    _ativo = value;
                    NotifyPropertyChanged(PropertyNames.Ativo);
                }
            }
        }

        [Column]
        public string AnoFormatado
        {
            get { return _anoFormatado; }
            set
            {
                // Ordinal, case-sensitive check. The text is stored exactly as given and is not
                // derived from AnoInicial or AnoFinal in this class.
                if (!string.Equals(_anoFormatado, value, StringComparison.Ordinal))
                {
                    _anoFormatado = value;
                    NotifyPropertyChanged(PropertyNames.AnoFormatado);
                }
            }
        }

        [Column]
        public DateTime DataInicial
        {
            get { return _dataInicial; }
            set
            {
                // DateTime.Equals compares ticks and ignores Kind. Replacing a Local value with a
                // Utc value of the same ticks raises no notification, while a one-tick difference
                // does.
                if (!DateTime.Equals(_dataInicial, value))
                {
                    _dataInicial = value;
                    NotifyPropertyChanged(PropertyNames.DataInicial);
                }
            }
        }

        [Column]
        public DateTime DataFinal
        {
            get { return _dataFinal; }
            set
            {
                if (!DateTime.Equals(_dataFinal, value))
                {
                    _dataFinal = value;
                    NotifyPropertyChanged(PropertyNames.DataFinal);
                }
            }
        }

        #endregion
    }
}
