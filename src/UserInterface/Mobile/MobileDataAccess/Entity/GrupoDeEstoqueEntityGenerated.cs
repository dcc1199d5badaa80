/*
 * Maps the GrupoDeEstoque table for LINQ to SQL, exposing each column as a property over a
 * private, debugger-hidden field. Every setter follows one pattern: compare first, and only on a
 * difference assign and call OnPropertyChanged with the Change member named after the property.
 * Three of the Id-named columns are nullable. IdContaContabil is a plain int, so it can never hold
 * null and is 0 on a new instance.
 */
namespace DataAccess.Entity
{
    using System.Data.Linq.Mapping;
    using System.Diagnostics;

    [Table(Name="GrupoDeEstoque")]
    public class GrupoDeEstoqueEntity : Domain.entity.BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Nome;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _Ativo;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdContaOrcamento;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _IdContaContabil;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdCustoDespesa;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> _idContaMercadoriasAReceber;

        /// <summary>
        /// Id and TimeStamp override BasicEntity members and keep their values in this class's own
        /// fields.
        /// </summary>
        [Column(IsPrimaryKey=true, IsDbGenerated=true)]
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
                    this.OnPropertyChanged(Change.Id);
                }
            }
        }

        [Column(IsVersion=true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this._TimeStamp;
            }
            set
            {
                if (System.Object.Equals(this._TimeStamp, value) == false)
                {
                    this._TimeStamp = value;
                    this.OnPropertyChanged(Change.TimeStamp);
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
                if (string.Equals(this._Nome, value) == false)
                {
                    this._Nome = value;
                    this.OnPropertyChanged(Change.Nome);
                }
            }
        }

        /// <summary>
        /// The flag is stored in an int column, and the DbType lets LINQ to SQL convert between the
        /// bool and that integer when reading and writing.
        /// </summary>
        [Column(DbType="int")]
        public bool Ativo
        {
            get
            {
                return this._Ativo;
            }
            set
            {
                if (this._Ativo != value)
                {
                    this._Ativo = value;
                    this.OnPropertyChanged(Change.Ativo);
                }
            }
        }

        /// <summary>
        /// Object.Equals boxes both nullable values and compares them by value. Going from null to
        /// null is no change, while going from null to 0 is a change and raises a notification.
        /// </summary>
        [Column]
        public System.Nullable<int> IdContaOrcamento
        {
            get
            {
                return this._IdContaOrcamento;
            }
            set
            {
                if (System.Object.Equals(this._IdContaOrcamento, value) == false)
                {
                    this._IdContaOrcamento = value;
                    this.OnPropertyChanged(Change.IdContaOrcamento);
                }
            }
        }

        /// <summary>
        /// Unlike the surrounding ids this one is a plain int, so an instance that never had it set
        /// carries 0, not null.
        /// </summary>
        [Column]
        public int IdContaContabil
        {
            get
            {
                return this._IdContaContabil;
            }
            set
            {
                if (this._IdContaContabil != value)
                {
                    this._IdContaContabil = value;
                    this.OnPropertyChanged(Change.IdContaContabil);
                }
            }
        }

        [Column]
        public System.Nullable<int> IdCustoDespesa
        {
            get
            {
                return this._IdCustoDespesa;
            }
            set
            {
                if (System.Object.Equals(this._IdCustoDespesa, value) == false)
                {
                    this._IdCustoDespesa = value;
                    this.OnPropertyChanged(Change.IdCustoDespesa);
                }
            }
        }

        /// <summary>
        /// The Column attribute has no Name, so LINQ to SQL uses the property name as the column
        /// name. This property's lower-case first letter therefore has to stay matched to the
        /// column.
        /// </summary>
        [Column]
        public System.Nullable<int> idContaMercadoriasAReceber
        {
            get
            {
                return this._idContaMercadoriasAReceber;
            }
            set
            {
                if (System.Object.Equals(this._idContaMercadoriasAReceber, value) == false)
                {
                    this._idContaMercadoriasAReceber = value;
                    this.OnPropertyChanged(Change.idContaMercadoriasAReceber);
                }
            }
        }
    }
}
