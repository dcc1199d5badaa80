/*
 * Maps the ClasseDeContaAPagar table through LINQ to SQL: a Nome and two nullable ints,
 * DiasInicial and DiasFinal, alongside the key and row version. Setters call
 * OnStaticPropertyChanged only on a real change. Id, Nome and TimeStamp pass literal names instead
 * of nameof, so renaming those properties means editing the strings too.
 */
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "ClasseDeContaAPagar")]
    public class ClasseDeContaAPagarEntity : BasicEntity
    {
        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Nome;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _DiasInicial;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _DiasFinal;

        #endregion Private fields

        #region Column mappings

        /// <summary>
        /// Database-generated key, filled in by LINQ to SQL after insert.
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
                    this.OnStaticPropertyChanged("Id");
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
                // Compares string contents, so equal text counts as no change.
                if ((this._Nome != value))
                {
                    this._Nome = value;
                    this.OnStaticPropertyChanged("Nome");
                }
            }
        }

        /// <summary>
        /// Lifted comparison: null against a number counts as a change, but null against null does
        /// not. Clearing a value that is already null raises nothing.
        /// </summary>
        [Column]
        public int? DiasInicial
        {
            get
            {
                return this._DiasInicial;
            }
            set
            {
                if (this._DiasInicial != value)
                {
                    this._DiasInicial = value;
                    this.OnStaticPropertyChanged(nameof(DiasInicial));
                }
            }
        }

        /// <summary>
        /// Nothing here checks this against DiasInicial, so either may be null or set
        /// independently.
        /// </summary>
        [Column]
        public int? DiasFinal
        {
            get
            {
                return this._DiasFinal;
            }
            set
            {
                if (this._DiasFinal != value)
                {
                    this._DiasFinal = value;
                    this.OnStaticPropertyChanged(nameof(DiasFinal));
                }
            }
        }

        /// <summary>
        /// Version column that LINQ to SQL checks on update and delete. The != compares array
        /// references, so a different array instance notifies even with identical bytes.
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
                    this.OnStaticPropertyChanged("TimeStamp");
                }
            }
        }

        #endregion Column mappings
    }
}
