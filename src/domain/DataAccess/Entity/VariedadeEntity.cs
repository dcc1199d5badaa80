/*
 * Maps one row of the Variedade table for LINQ to SQL: a generated key, a row version, a name, an
 * IdCultura id, an active flag kept in an int column and an integer Ciclo. Setters store a value
 * and call BOOnPropertyChanged from the base entity only when it differs from the held one, so
 * listeners hear only of real changes.
 */
namespace DataAccess.Entity
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "Variedade")]
    public class VariedadeEntity : global::Domain.entity.BasicEntity
    {

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _id;

        /// <summary>
        /// The database assigns this on insert and LINQ to SQL writes it back after SubmitChanges;
        /// until then a new entity reads 0 unless set.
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
        /// Row version guarding updates and deletes against concurrent edits; the reference
        /// comparison in the setter treats any new array as a change.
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
        private string _nome;

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Nome
        {
            get
            {
                return this._nome;
            }
            set
            {
                // Case-sensitive ordinal comparison, so a rename that only changes letter case
                // still notifies.
                if ((string.Equals(_nome, value, global::System.StringComparison.Ordinal) != true))
                {
                    _nome = value;
                    this.BOOnPropertyChanged(PropertyNames.Nome);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _idCultura;

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdCultura
        {
            get
            {
                return this._idCultura;
            }
            set
            {
                if ((_idCultura != value))
                {
                    _idCultura = value;
                    this.BOOnPropertyChanged(PropertyNames.IdCultura);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _ativo;

        /// <summary>
        /// DbType int puts this bool in an integer column rather than bit.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType = "int")]
        public bool Ativo
        {
            get
            {
                return this._ativo;
            }
            set
            {
                // A new entity starts with Ativo false, so setting false before saving raises no
                // notification.
                if ((_ativo != value))
                {
                    _ativo = value;
                    this.BOOnPropertyChanged(PropertyNames.Ativo);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _ciclo;

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int Ciclo
        {
            get
            {
                return this._ciclo;
            }
            set
            {
                // Ciclo starts at 0, and any other value notifies; no range is enforced here.
                if ((_ciclo != value))
                {
                    _ciclo = value;
                    this.BOOnPropertyChanged(PropertyNames.Ciclo);
                }
            }
        }
        /// <summary>
        /// Parameterless constructor LINQ to SQL uses to build entities from query rows.
        /// </summary>
        public VariedadeEntity()
        {
        }
    }
}
