/*
 * Maps one row of the LocalDeArmazenagem table for LINQ to SQL. A row holds a name, the owning
 * company, an optional business-unit id, a state registration and five yes/no flags. Id and
 * TimeStamp are kept in this class's own fields rather than in base-class storage. Each setter
 * calls OnPropertyChanged with the property name only on a real change.
 */
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "LocalDeArmazenagem")]
    public class LocalDeArmazenagemEntity : BasicEntity
    {
        /// <summary>
        /// These are the backing fields for the Id and TimeStamp overrides; this class never reads
        /// or writes the base class's own Id or TimeStamp.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private byte[] _timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _idEmpresa;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _nome;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int? _idUnidadeDeNegocio;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _armazenaGraos;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _armazenaInsumos;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _armazenaCombustivel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _armazenaRacoes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _calculaCustosDeArmazenagem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _inscricaoEstadual;

        /// <summary>
        /// The database generates the key on insert; the generated value comes back through this
        /// setter and raises the Id notification.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get => _id;
            set { if (_id != value) { _id = value; OnPropertyChanged("Id"); } }
        }

        /// <summary>
        /// LINQ to SQL uses this version column for concurrency checks on update. object.Equals
        /// compares array references, so assigning a new array that holds the same bytes still
        /// counts as a change and notifies.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get => _timeStamp;
            set { if (!object.Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged("TimeStamp"); } }
        }

        [Column]
        public int IdEmpresa
        {
            get => _idEmpresa;
            set { if (_idEmpresa != value) { _idEmpresa = value; OnPropertyChanged("IdEmpresa"); } }
        }

        [Column]
        public string Nome
        {
            get => _nome;
            set { if (!string.Equals(_nome, value, System.StringComparison.Ordinal)) { _nome = value; OnPropertyChanged("Nome"); } }
        }

        [Column]
        public int? IdUnidadeDeNegocio
        {
            get => _idUnidadeDeNegocio;
            // Nullable.Equals treats two nulls as equal and null versus any number as different,
            // so clearing a set value notifies once.
            set { if (!System.Nullable.Equals(_idUnidadeDeNegocio, value)) { _idUnidadeDeNegocio = value; OnPropertyChanged("IdUnidadeDeNegocio"); } }
        }

        /// <summary>
        /// The flag is stored in an int column, and LINQ to SQL converts between the integer and
        /// bool on read and write. The other flag columns below use the same mapping.
        /// </summary>
        [Column(DbType = "int")]
        public bool ArmazenaGraos
        {
            get => _armazenaGraos;
            set { if (_armazenaGraos != value) { _armazenaGraos = value; OnPropertyChanged("ArmazenaGraos"); } }
        }

        [Column(DbType = "int")]
        public bool ArmazenaInsumos
        {
            get => _armazenaInsumos;
            set { if (_armazenaInsumos != value) { _armazenaInsumos = value; OnPropertyChanged("ArmazenaInsumos"); } }
        }

        [Column(DbType = "int")]
        public bool ArmazenaCombustivel
        {
            get => _armazenaCombustivel;
            set { if (_armazenaCombustivel != value) { _armazenaCombustivel = value; OnPropertyChanged("ArmazenaCombustivel"); } }
        }

        [Column(DbType = "int")]
        public bool ArmazenaRacoes
        {
            get => _armazenaRacoes;
            set { if (_armazenaRacoes != value) { _armazenaRacoes = value; OnPropertyChanged("ArmazenaRacoes"); } }
        }

        [Column(DbType = "int")]
        public bool CalculaCustosDeArmazenagem
        {
            get => _calculaCustosDeArmazenagem;
            set { if (_calculaCustosDeArmazenagem != value) { _calculaCustosDeArmazenagem = value; OnPropertyChanged("CalculaCustosDeArmazenagem"); } }
        }

        [Column]
        public string InscricaoEstadual
        {
            get => _inscricaoEstadual;
            // Ordinal comparison means a change in letter case alone, such as "abc" to "ABC",
            // counts as a change.
            set { if (!string.Equals(_inscricaoEstadual, value, System.StringComparison.Ordinal)) { _inscricaoEstadual = value; OnPropertyChanged("InscricaoEstadual"); } }
        }
    }
}
