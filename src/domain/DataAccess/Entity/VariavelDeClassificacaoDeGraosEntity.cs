/*
 * Maps one row of the VariavelDeClassificacaoDeGraos table for LINQ to SQL: a generated key, a row
 * version, integer ids and sequence, a name, a decimal tolerance, a rounding-method string and two
 * flags stored as smallint. Every setter changes its field and calls BOOnPropertyChanged only on a
 * real change. BOChanged has the shape of a PropertyChanged handler. When hooked to another
 * object's event, it copies that object's new IdTabela over by reflection, and the IdTabela setter
 * then raises this entity's own notification.
 */
namespace DataAccess.Entity
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "VariavelDeClassificacaoDeGraos")]
    public class VariavelDeClassificacaoDeGraosEntity : global::Domain.entity.BasicEntity
    {

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _id;

        /// <summary>
        /// Filled by the database on insert and copied back by LINQ to SQL; a value set here is not
        /// sent on insert.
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
        /// Concurrency version: LINQ to SQL compares it on updates and deletes and refreshes it
        /// after each write.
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
        private int _idTabela;

        /// <summary>
        /// Also written by BOChanged, so a change on a watched object flows into this property and
        /// then out through this setter's notification.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdTabela
        {
            get
            {
                return this._idTabela;
            }
            set
            {
                if ((_idTabela != value))
                {
                    _idTabela = value;
                    this.BOOnPropertyChanged(PropertyNames.IdTabela);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _sequencia;

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int Sequencia
        {
            get
            {
                return this._sequencia;
            }
            set
            {
                if ((_sequencia != value))
                {
                    _sequencia = value;
                    this.BOOnPropertyChanged(PropertyNames.Sequencia);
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
                if ((string.Equals(_nome, value, global::System.StringComparison.Ordinal) != true))
                {
                    _nome = value;
                    this.BOOnPropertyChanged(PropertyNames.Nome);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _tolerancia;

        /// <summary>
        /// Decimal equality ignores scale, so 0.50 over 0.5 leaves the field as it is and raises
        /// nothing.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal Tolerancia
        {
            get
            {
                return this._tolerancia;
            }
            set
            {
                if ((_tolerancia != value))
                {
                    _tolerancia = value;
                    this.BOOnPropertyChanged(PropertyNames.Tolerancia);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _metodoDeArredondamento;

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string MetodoDeArredondamento
        {
            get
            {
                return this._metodoDeArredondamento;
            }
            set
            {
                if ((string.Equals(_metodoDeArredondamento, value, global::System.StringComparison.Ordinal) != true))
                {
                    _metodoDeArredondamento = value;
                    this.BOOnPropertyChanged(PropertyNames.MetodoDeArredondamento);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _deduzirTolerancia;

        /// <summary>
        /// DbType declares a smallint column behind a bool member, so the stored value is numeric
        /// rather than bit.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType = "smallint")]
        public bool DeduzirTolerancia
        {
            get
            {
                return this._deduzirTolerancia;
            }
            set
            {
                if ((_deduzirTolerancia != value))
                {
                    _deduzirTolerancia = value;
                    this.BOOnPropertyChanged(PropertyNames.DeduzirTolerancia);
                }
            }
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _toleranciaConjunta;

        [global::System.Data.Linq.Mapping.ColumnAttribute(DbType = "smallint")]
        public bool ToleranciaConjunta
        {
            get
            {
                return this._toleranciaConjunta;
            }
            set
            {
                if ((_toleranciaConjunta != value))
                {
                    _toleranciaConjunta = value;
                    this.BOOnPropertyChanged(PropertyNames.ToleranciaConjunta);
                }
            }
        }
        /// <summary>
        /// Ignores every property name except "IdTabela", matched case-sensitively; e must not be
        /// null, because it is read before the try.
        /// </summary>
        public void BOChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IdTabela")
            {
                try
                {
                    // Reads the sender's IdTabela by reflection and unboxes it to int. The read
                    // throws on a null sender, on a sender without that property (GetProperty
                    // returns null), or on a null or non-int value. The empty catch drops that
                    // exception and leaves IdTabela as it was. Example: a sender whose IdTabela
                    // just became 7 sets this entity's IdTabela to 7, and the setter notifies only
                    // if it held another value.
                    IdTabela = (int)(sender.GetType().GetProperty(e.PropertyName).GetValue(sender, null));
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Parameterless constructor for LINQ to SQL materialization; flags start false and numbers
        /// at zero.
        /// </summary>
        public VariavelDeClassificacaoDeGraosEntity()
        {
        }
    }
}
