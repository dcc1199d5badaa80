/*
 * Maps rows of the CategoriaDeFinanciamento table through LINQ to SQL, holding a Nome and an
 * IsAtiva flag besides the key and row version. Each setter updates its field and calls
 * OnStaticPropertyChanged only when the value really changes.
 */
using Domain.entity;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
    [Table(Name = "CategoriaDeFinanciamento")]
    public class CategoriaDeFinanciamentoEntity : BasicEntity
    {
        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _IsAtiva;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Nome;

        #endregion Private fields

        #region Column mappings

        /// <summary>
        /// Generated by the database on insert and read back by LINQ to SQL after submit.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                if (this._Id != value)
                {
                    this._Id = value;
                    this.OnStaticPropertyChanged(nameof(Id));
                }
            }
        }

        /// <summary>
        /// Row-version column for optimistic concurrency. The setter's check compares array
        /// references, not contents.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this._TimeStamp;
            }
            set
            {
                if ((this._TimeStamp != value))
                {
                    this._TimeStamp = value;
                    this.OnStaticPropertyChanged(nameof(TimeStamp));
                }
            }
        }

        /// <summary>
        /// The bool is stored in a smallint column, so LINQ to SQL converts true and false to
        /// numbers when reading and writing.
        /// </summary>
        [Column(DbType = "smallint")]
        public bool IsAtiva
        {
            get
            {
                return this._IsAtiva;
            }
            set
            {
                if (this._IsAtiva != value)
                {
                    this._IsAtiva = value;
                    this.OnStaticPropertyChanged(nameof(IsAtiva));
                }
            }
        }

        [Column]
        public string Nome
        {
            get
            {
                return this._Nome;
            }
            set
            {
                // String != compares contents, so assigning an equal but separate string raises no
                // notification.
                if (this._Nome != value)
                {
                    this._Nome = value;
                    this.OnStaticPropertyChanged(nameof(Nome));
                }
            }
        }

        #endregion Column mappings
    }
}
