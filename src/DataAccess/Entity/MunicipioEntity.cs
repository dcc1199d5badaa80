/*
 * Maps the Municipio table through LINQ to SQL: a Nome, two string codes CodigoIBGE and CodigoTom,
 * and an IdEstado, plus the database key and row version. Each setter writes its backing field and
 * calls OnStaticPropertyChanged with the property's name only when the value changes. Repeated
 * assignment of the same value is therefore silent.
 */
using Domain.entity;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
    [Table(Name = "Municipio")]
    public class MunicipioEntity : BasicEntity
    {
        #region Private fields

        /// <summary>
        /// Fields are hidden from debugger displays. Read and write through the properties, since
        /// writing a field directly raises no notification.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Nome;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _CodigoIBGE;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _CodigoTom;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdEstado;
        #endregion Private fields

        #region Column mappings

        /// <summary>
        /// Key assigned by the database on insert and read back by LINQ to SQL.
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
        /// Row version checked by LINQ to SQL on update and delete. The setter compares array
        /// references.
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

        [Column]
        public string Nome
        {
            get
            {
                return this._Nome;
            }
            set
            {
                // String comparison is by content, so null over null or equal text raises nothing.
                if ((this._Nome != value))
                {
                    this._Nome = value;
                    this.OnStaticPropertyChanged(nameof(Nome));
                }
            }
        }

        /// <summary>
        /// Held as a string, so leading zeros or non-digit characters in a code are kept exactly as
        /// stored.
        /// </summary>
        [Column]
        public string CodigoIBGE
        {
            get
            {
                return this._CodigoIBGE;
            }
            set
            {
                if ((this._CodigoIBGE != value))
                {
                    this._CodigoIBGE = value;
                    this.OnStaticPropertyChanged(nameof(CodigoIBGE));
                }
            }
        }

        [Column]
        public string CodigoTom
        {
            get
            {
                return this._CodigoTom;
            }
            set
            {
                if ((this._CodigoTom != value))
                {
                    this._CodigoTom = value;
                    this.OnStaticPropertyChanged(nameof(CodigoTom));
                }
            }
        }

        /// <summary>
        /// Non-nullable int, so a new entity carries 0 until a value is assigned.
        /// </summary>
        [Column]
        public int IdEstado
        {
            get
            {
                return this._IdEstado;
            }
            set
            {
                if (this._IdEstado != value)
                {
                    this._IdEstado = value;
                    this.OnStaticPropertyChanged(nameof(IdEstado));
                }
            }
        }
        #endregion Column mappings
    }
}
