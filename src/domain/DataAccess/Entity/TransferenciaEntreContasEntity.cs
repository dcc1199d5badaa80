/*
 * Maps one row of the TransferenciaEntreContas table for LINQ to SQL: a generated key, a
 * row-version stamp, a date, a type id, two text fields and a decimal amount. Every setter stores
 * the new value and calls BOOnPropertyChanged from the base entity only when it differs from the
 * current one, so change listeners are not told of no-op assignments. What counts as different
 * depends on each type's own equality, and that decides whether a write is noticed.
 */
namespace DataAccess.Entity
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "TransferenciaEntreContas")]
    public class TransferenciaEntreContasEntity : global::Domain.entity.BasicEntity
    {

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _id;

        /// <summary>
        /// LINQ to SQL fills this from the database after the insert is submitted; a value set by
        /// hand on a new row is not sent as the stored key.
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
        /// Used for optimistic concurrency: an update or delete only succeeds against a row whose
        /// stored version still equals this value, and LINQ to SQL refreshes it afterwards.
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
        private global::System.DateTime _data;

        /// <summary>
        /// No Storage field is named, so LINQ to SQL reads and writes through this property, and
        /// loading a row runs the setter and its notification like any other assignment.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public global::System.DateTime Data
        {
            get
            {
                return this._data;
            }
            set
            {
                // DateTime != compares ticks only and ignores Kind, so a value differing only in
                // Kind (Local versus Utc) is neither stored nor reported.
                if ((_data != value))
                {
                    _data = value;
                    this.BOOnPropertyChanged(PropertyNames.Data);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _idTipoDeTransferencia;

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdTipoDeTransferencia
        {
            get
            {
                return this._idTipoDeTransferencia;
            }
            set
            {
                if ((_idTipoDeTransferencia != value))
                {
                    _idTipoDeTransferencia = value;
                    this.BOOnPropertyChanged(PropertyNames.IdTipoDeTransferencia);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _numeroDoDocumento;

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NumeroDoDocumento
        {
            get
            {
                return this._numeroDoDocumento;
            }
            set
            {
                // Ordinal, case-sensitive comparison; null and an empty string count as different
                // values.
                if ((string.Equals(_numeroDoDocumento, value, global::System.StringComparison.Ordinal) != true))
                {
                    _numeroDoDocumento = value;
                    this.BOOnPropertyChanged(PropertyNames.NumeroDoDocumento);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _descricao;

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Descricao
        {
            get
            {
                return this._descricao;
            }
            set
            {
                if ((string.Equals(_descricao, value, global::System.StringComparison.Ordinal) != true))
                {
                    _descricao = value;
                    this.BOOnPropertyChanged(PropertyNames.Descricao);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _valor;

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal Valor
        {
            get
            {
                return this._valor;
            }
            set
            {
                // Decimal equality ignores scale: setting 10.00 while 10.0 is held compares equal,
                // so the old value and its scale stay and nothing is raised.
                if ((_valor != value))
                {
                    _valor = value;
                    this.BOOnPropertyChanged(PropertyNames.Valor);
                }
            }
        }
        /// <summary>
        /// Parameterless constructor that LINQ to SQL uses to create instances when materializing
        /// query results; all fields start at their type defaults.
        /// </summary>
        public TransferenciaEntreContasEntity()
        {
        }
    }
}
