/*
 * Maps one row of the UnidadeDeMedida table for LINQ to SQL: a generated key, a row version, an
 * abbreviation, an optional id, an optional decimal factor and a decimal multiple that starts at
 * 1. Setters follow one pattern, storing a value and calling BOOnPropertyChanged only when it
 * differs, so notifications mark real changes.
 */
namespace DataAccess.Entity
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "UnidadeDeMedida")]
    public class UnidadeDeMedidaEntity : global::Domain.entity.BasicEntity
    {

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _id;

        /// <summary>
        /// Key assigned by the database on insert and copied back by LINQ to SQL after submission.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get
            {
                return this._id;
            }
            set
            {
                if ((_id != value))
                {
                    _id = value;
                    this.BOOnPropertyChanged(PropertyNames.Id);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] _timeStamp;

        /// <summary>
        /// Row version for optimistic concurrency checks on update and delete; the setter compares
        /// by array reference, so any new array instance notifies even with equal bytes.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this._timeStamp;
            }
            set
            {
                if ((global::System.Object.Equals(_timeStamp, value) != true))
                {
                    _timeStamp = value;
                    this.BOOnPropertyChanged(PropertyNames.TimeStamp);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _abreviatura;

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Abreviatura
        {
            get
            {
                return this._abreviatura;
            }
            set
            {
                if ((string.Equals(_abreviatura, value, global::System.StringComparison.Ordinal) != true))
                {
                    _abreviatura = value;
                    this.BOOnPropertyChanged(PropertyNames.Abreviatura);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Nullable<int> _idUnidadeBasica;

        /// <summary>
        /// Nullable column where null stores NULL. The lifted != treats null versus 5 as different
        /// and null versus null as equal, so clearing an already empty value raises nothing.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public global::System.Nullable<int> IdUnidadeBasica
        {
            get
            {
                return this._idUnidadeBasica;
            }
            set
            {
                if ((_idUnidadeBasica != value))
                {
                    _idUnidadeBasica = value;
                    this.BOOnPropertyChanged(PropertyNames.IdUnidadeBasica);
                }
            }
        }
        /// <summary>
        /// Initialized to 1, so an entity built in code reads 1 until assigned, while a loaded row
        /// gets the column's stored value through the setter.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _multiplo = 1M;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Nullable<decimal> _fatorDeConversaoParaKg;

        /// <summary>
        /// Decimal comparison ignores scale, so 2.50 over 2.5 is no change, but null over a number
        /// is.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public global::System.Nullable<decimal> FatorDeConversaoParaKg
        {
            get
            {
                return this._fatorDeConversaoParaKg;
            }
            set
            {
                if ((_fatorDeConversaoParaKg != value))
                {
                    _fatorDeConversaoParaKg = value;
                    this.BOOnPropertyChanged(PropertyNames.FatorDeConversaoParaKg);
                }
            }
        }
        /// <summary>
        /// Backed by _multiplo declared above; column mapping does not depend on the order in which
        /// members are declared.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal Multiplo
        {
            get
            {
                return this._multiplo;
            }
            set
            {
                if ((_multiplo != value))
                {
                    _multiplo = value;
                    this.BOOnPropertyChanged(PropertyNames.Multiplo);
                }
            }
        }
        public UnidadeDeMedidaEntity()
        {
        }
    }
}
