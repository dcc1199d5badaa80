/*
 * Maps rows of the ApropriacaoDoBudget table for LINQ to SQL. Each row refers to a budget account
 * by id and to a source given by the text Origem plus the integer IdOrigem, with a percentage and
 * a value. Every setter stores the value and calls NotifyPropertyChanged only when it differs from
 * the field. Percentagem and Valor are kept independently, and nothing here computes one from the
 * other.
 */
using Domain.entity;
using System;
using System.Diagnostics;
using System.Data.Linq.Mapping;

namespace DataAccess.Entity
{
    /// <summary>
    /// Entidade que representa a tabela 'ApropriacaoDoBudget' do banco de dados.
    /// </summary>
    [Table(Name = "ApropriacaoDoBudget")]
    public class ApropriacaoDoBudgetEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _idContaDoBudget;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _origem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _idOrigem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _percentagem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _valor;

        #region Propriedades

        /// <summary>
        /// Key generated by the database and written back after the insert is submitted.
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
        /// Concurrency version, checked by LINQ to SQL on update and delete. object.Equals below
        /// compares array references, so a new array with equal bytes counts as a change.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return _timeStamp; }
            set
            {
                if (!object.Equals(_timeStamp, value))
                {
                    _timeStamp = value;
                    NotifyPropertyChanged(PropertyNames.TimeStamp);
                }
            }
        }

        [Column]
        public int IdContaDoBudget
        {
            get { return _idContaDoBudget; }
            set
            {
                if (_idContaDoBudget != value)
                {
                    _idContaDoBudget = value;
                    NotifyPropertyChanged(PropertyNames.IdContaDoBudget);
                }
            }
        }

        [Column]
        public string Origem
        {
            get { return _origem; }
            set
            {
                // Ordinal comparison, so a change only in letter case still notifies.
                if (!string.Equals(_origem, value, StringComparison.Ordinal))
                {
                    _origem = value;
                    NotifyPropertyChanged(PropertyNames.Origem);
                }
            }
        }

        /// <summary>
        /// Stored as a plain integer, with no mapped association in this class.
        /// </summary>
        [Column]
        public int IdOrigem
        {
            get { return _idOrigem; }
            set
            {
                if (_idOrigem != value)
                {
                    _idOrigem = value;
                    NotifyPropertyChanged(PropertyNames.IdOrigem);
                }
            }
        }

        [Column]
        public decimal Percentagem
        {
            get { return _percentagem; }
            set
            {
                // decimal.Equals compares numeric value, not scale. Going from 10.5m to 10.50m
                // raises no notification, while 10.5m to 10.6m does.
                if (!decimal.Equals(_percentagem, value))
                {
                    _percentagem = value;
                    NotifyPropertyChanged(PropertyNames.Percentagem);
                }
            }
        }

        [Column]
        public decimal Valor
        {
            get { return _valor; }
            set
            {
                // Uses the same value comparison as Percentagem; no range or sign check is made.
                if (!decimal.Equals(_valor, value))
                {
                    _valor = value;
                    NotifyPropertyChanged(PropertyNames.Valor);
                }
            }
        }

        #endregion
    }
}
