/*
 * Maps rows of the FaturaDeFornecedor table for LINQ to SQL: a supplier id, an entry date and an
 * amount, alongside the generated key, a Guid and a row version. Every setter stores the value and
 * calls NotifyPropertyChanged only when it differs from the field, so repeated equal assignments
 * raise nothing.
 */
using Domain.entity;
using System;
using System.Diagnostics;
using System.Data.Linq.Mapping;

namespace DataAccess.Entity
{
    /// <summary>
    /// Entidade que representa a tabela 'FaturaDeFornecedor' do banco de dados.
    /// </summary>
    [Table(Name = "FaturaDeFornecedor")]
    public class FaturaDeFornecedorEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid _uid;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _idFornecedor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _dataDeEntrada;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal _valor;

        #region Propriedades

        /// <summary>
        /// Key generated by the database on insert and read back through this setter after
        /// SubmitChanges.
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
        /// Version column used for optimistic concurrency. It is compared by reference below, so a
        /// fresh array with equal bytes still notifies.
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

        /// <summary>
        /// Not database-generated, so the value set here is what an insert sends.
        /// </summary>
        [Column]
        public Guid Uid
        {
            get { return _uid; }
            set
            {
                if (_uid != value)
                {
                    _uid = value;
                    NotifyPropertyChanged(PropertyNames.Uid);
                }
            }
        }

        /// <summary>
        /// Stored as a plain integer; no association to a supplier entity is mapped in this class.
        /// </summary>
        [Column]
        public int IdFornecedor
        {
            get { return _idFornecedor; }
            set
            {
                if (_idFornecedor != value)
                {
                    _idFornecedor = value;
                    NotifyPropertyChanged(PropertyNames.IdFornecedor);
                }
            }
        }

        [Column]
        public DateTime DataDeEntrada
        {
            get { return _dataDeEntrada; }
            set
            {
                // Tick comparison that ignores Kind; values differing by one tick count as a
                // change.
                if (!DateTime.Equals(_dataDeEntrada, value))
                {
                    _dataDeEntrada = value;
                    NotifyPropertyChanged(PropertyNames.DataDeEntrada);
                }
            }
        }

        [Column]
        public decimal Valor
        {
            get { return _valor; }
            set
            {
                // Value comparison: 100m and 100.00m are equal and raise nothing.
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
