/*
 * Maps one row of the Animal table to an object for LINQ to SQL. Each Column attribute ties a
 * property to a column of the same name, and each property keeps its value in a private field.
 * Every setter first compares the incoming value with the stored one. Only when they differ does
 * it store the value and call NotifyPropertyChanged from BasicEntity, so assigning the same value
 * twice raises nothing the second time. Id and TimeStamp override BasicEntity members and carry
 * the key and row-version mappings.
 */
using Domain.entity;
using System;
using System.Diagnostics;
using System.Data.Linq.Mapping;

namespace DataAccess.Entity
{
    /// <summary>
    /// Entidade que representa a tabela 'Animal' do banco de dados.
    /// </summary>
    [Table(Name = "Animal")]
    public class AnimalEntity : BasicEntity
    {
        /// <summary>
        /// Backing fields are hidden from debugger variable windows, so the debugger shows only the
        /// properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _codigo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _codigo2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _codigo3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _idRaca;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _categoria;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _procedencia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _codigoAntigo;

        #region Propriedades

        /// <summary>
        /// The database fills in the key on insert. LINQ to SQL leaves it out of the INSERT and
        /// reads the new value back after SubmitChanges. No Storage field is named, so that write
        /// goes through this setter. A new row's Id therefore moves from 0 to its generated value
        /// and raises one notification.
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
        /// Row version for optimistic concurrency. LINQ to SQL puts the loaded value in the WHERE
        /// clause of updates and deletes and reports a change conflict when no row matches. It then
        /// refreshes the value after a successful submit.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return _timeStamp; }
            set
            {
                // object.Equals on two arrays compares references, not bytes, so assigning a new
                // array holding the same bytes still counts as a change and notifies.
                if (!object.Equals(_timeStamp, value))
                {
                    _timeStamp = value;
                    NotifyPropertyChanged(PropertyNames.TimeStamp);
                }
            }
        }

        [Column]
        public string Codigo
        {
            get { return _codigo; }
            set
            {
                // Ordinal comparison is case-sensitive and culture-free. Changing "a1" to "A1"
                // notifies, and so does null to any string, but null to null does not.
                if (!string.Equals(_codigo, value, StringComparison.Ordinal))
                {
                    _codigo = value;
                    NotifyPropertyChanged(PropertyNames.Codigo);
                }
            }
        }

        [Column]
        public string Codigo2
        {
            get { return _codigo2; }
            set
            {
                if (!string.Equals(_codigo2, value, StringComparison.Ordinal))
                {
                    _codigo2 = value;
                    NotifyPropertyChanged(PropertyNames.Codigo2);
                }
            }
        }

        [Column]
        public string Codigo3
        {
            get { return _codigo3; }
            set
            {
                if (!string.Equals(_codigo3, value, StringComparison.Ordinal))
                {
                    _codigo3 = value;
                    NotifyPropertyChanged(PropertyNames.Codigo3);
                }
            }
        }

        [Column]
        public int IdRaca
        {
            get { return _idRaca; }
            set
            {
                if (_idRaca != value)
                {
                    _idRaca = value;
                    NotifyPropertyChanged(PropertyNames.IdRaca);
                }
            }
        }

        [Column]
        public string Categoria
        {
            get { return _categoria; }
            set
            {
                if (!string.Equals(_categoria, value, StringComparison.Ordinal))
                {
                    _categoria = value;
                    NotifyPropertyChanged(PropertyNames.Categoria);
                }
            }
        }

        [Column]
        public string Procedencia
        {
            get { return _procedencia; }
            set
            {
                if (!string.Equals(_procedencia, value, StringComparison.Ordinal))
                {
                    _procedencia = value;
                    NotifyPropertyChanged(PropertyNames.Procedencia);
                }
            }
        }

        [Column]
        public string CodigoAntigo
        {
            get { return _codigoAntigo; }
            set
            {
                if (!string.Equals(_codigoAntigo, value, StringComparison.Ordinal))
                {
                    _codigoAntigo = value;
                    NotifyPropertyChanged(PropertyNames.CodigoAntigo);
                }
            }
        }

        #endregion
    }
}
