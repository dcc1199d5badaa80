/*
 * Maps one row of the ValorDeTag table for LINQ to SQL, pairing an IdTag integer with a string
 * value next to the generated key and row version. Each setter writes its field and calls
 * BOOnPropertyChanged only on a real change, so observers of the base entity get one notification
 * per differing assignment.
 */
namespace DataAccess.Entity
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "ValorDeTag")]
    public class ValorDeTagEntity : global::Domain.entity.BasicEntity
    {

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _id;

        /// <summary>
        /// Primary key generated by the database; LINQ to SQL omits it from inserts and writes the
        /// new value back afterwards.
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
        /// Version column checked on updates and deletes; its setter notifies whenever a different
        /// array reference arrives, even with equal bytes.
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
        private int _idTag;

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdTag
        {
            get
            {
                return this._idTag;
            }
            set
            {
                if ((_idTag != value))
                {
                    _idTag = value;
                    this.BOOnPropertyChanged(PropertyNames.IdTag);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _valor;

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Valor
        {
            get
            {
                return this._valor;
            }
            set
            {
                // Ordinal check: "x" to "X" notifies, null to null does not.
                if ((string.Equals(_valor, value, global::System.StringComparison.Ordinal) != true))
                {
                    _valor = value;
                    this.BOOnPropertyChanged(PropertyNames.Valor);
                }
            }
        }
        /// <summary>
        /// Parameterless constructor needed for LINQ to SQL to create entities from rows.
        /// </summary>
        public ValorDeTagEntity()
        {
        }
    }
}
