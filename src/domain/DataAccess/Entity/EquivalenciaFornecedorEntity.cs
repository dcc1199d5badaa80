/*
 * Maps one row of the EquivalenciaFornecedor table to an object for LINQ to SQL, with a
 * database-generated key, a row-version stamp and four data columns. Each property keeps its value
 * in a private field. On assignment it compares the old value with the new one, and only when they
 * differ does it store the new value and call BOOnPropertyChanged from the base entity, so
 * listeners hear of real changes only. Id and TimeStamp override members declared on the base
 * entity.
 */
namespace DataAccess.Entity
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "EquivalenciaFornecedor")]
    public class EquivalenciaFornecedorEntity : global::Domain.entity.BasicEntity
    {

        /// <summary>
        /// Hidden from the debugger's variable view, so the property rather than this backing field
        /// shows when an instance is inspected; the same attribute sits on every field below.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _id;

        /// <summary>
        /// IsDbGenerated makes LINQ to SQL leave the key out of the insert and write back the value
        /// the database assigned after SubmitChanges, so an entity created in code reads 0 until
        /// then unless set.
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
        /// As the version column, this value is added by LINQ to SQL to the WHERE clause of updates
        /// and deletes to detect rows changed elsewhere, and it is reloaded after each write.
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
                // Object.Equals on arrays compares references, so assigning a new array with the
                // same bytes still counts as a change and raises the notification.
                if ((global::System.Object.Equals(_timeStamp, value) != true))
                {
                    _timeStamp = value;
                    this.BOOnPropertyChanged(PropertyNames.TimeStamp);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _idFornecedor;

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdFornecedor
        {
            get
            {
                return this._idFornecedor;
            }
            set
            {
                if ((_idFornecedor != value))
                {
                    _idFornecedor = value;
                    this.BOOnPropertyChanged(PropertyNames.IdFornecedor);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _classe;

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Classe
        {
            get
            {
                return this._classe;
            }
            set
            {
                // Ordinal comparison is case-sensitive: changing "a" to "A" notifies, null to null
                // does not, and null to an empty string does.
                if ((string.Equals(_classe, value, global::System.StringComparison.Ordinal) != true))
                {
                    _classe = value;
                    this.BOOnPropertyChanged(PropertyNames.Classe);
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
                if ((string.Equals(_valor, value, global::System.StringComparison.Ordinal) != true))
                {
                    _valor = value;
                    this.BOOnPropertyChanged(PropertyNames.Valor);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _idEquivalente;

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdEquivalente
        {
            get
            {
                return this._idEquivalente;
            }
            set
            {
                if ((_idEquivalente != value))
                {
                    _idEquivalente = value;
                    this.BOOnPropertyChanged(PropertyNames.IdEquivalente);
                }
            }
        }
        public EquivalenciaFornecedorEntity()
        {
        }
    }
}
