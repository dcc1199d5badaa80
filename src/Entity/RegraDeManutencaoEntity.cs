/*
 * Maps one row of the RegraDeManutencao table for LINQ to SQL. A row links an IdItemDeImobilizado
 * to an IdTipoDeManutencao and adds a TipoDeCiclo string, an integer Ciclo, optional
 * first-occurrence hours, km and date, an active flag and free-text notes. Id and TimeStamp are
 * held in this class's own fields. Each setter compares the stored and incoming values and calls
 * OnPropertyChanged with the property name only when they differ.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "RegraDeManutencao")]
    public class RegraDeManutencaoEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private byte[] _timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _idItemDeImobilizado;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _idTipoDeManutencao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _tipoDeCiclo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _ciclo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int? _horasPrimeiraOcorrencia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int? _kmPrimeiraOcorrencia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private DateTime? _dataPrimeiraOcorrencia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _isAtiva;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _observacoes;

        /// <summary>
        /// This is a database-generated key; the value assigned on insert is written back through
        /// this setter.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get => _id;
            set { if (_id != value) { _id = value; OnPropertyChanged("Id"); } }
        }

        /// <summary>
        /// This version column serves LINQ to SQL update conflict checks. object.Equals on arrays
        /// compares references, so a fresh array with identical bytes still notifies.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get => _timeStamp;
            set { if (!object.Equals(_timeStamp, value)) { _timeStamp = value; OnPropertyChanged("TimeStamp"); } }
        }

        [Column]
        public int IdItemDeImobilizado
        {
            get => _idItemDeImobilizado;
            set { if (_idItemDeImobilizado != value) { _idItemDeImobilizado = value; OnPropertyChanged("IdItemDeImobilizado"); } }
        }

        [Column]
        public int IdTipoDeManutencao
        {
            get => _idTipoDeManutencao;
            set { if (_idTipoDeManutencao != value) { _idTipoDeManutencao = value; OnPropertyChanged("IdTipoDeManutencao"); } }
        }

        [Column]
        public string TipoDeCiclo
        {
            get => _tipoDeCiclo;
            // The comparison is ordinal and case-sensitive. No value check is made here, so any
            // string, including null, is accepted.
            set { if (!string.Equals(_tipoDeCiclo, value, StringComparison.Ordinal)) { _tipoDeCiclo = value; OnPropertyChanged("TipoDeCiclo"); } }
        }

        [Column]
        public int Ciclo
        {
            get => _ciclo;
            // Any int is accepted, including zero or negative values; nothing in this class
            // validates it.
            set { if (_ciclo != value) { _ciclo = value; OnPropertyChanged("Ciclo"); } }
        }

        /// <summary>
        /// The three first-occurrence fields are independent nullable columns, and nothing in this
        /// class requires any of them to be set.
        /// </summary>
        [Column]
        public int? HorasPrimeiraOcorrencia
        {
            get => _horasPrimeiraOcorrencia;
            set { if (!Nullable.Equals(_horasPrimeiraOcorrencia, value)) { _horasPrimeiraOcorrencia = value; OnPropertyChanged("HorasPrimeiraOcorrencia"); } }
        }

        [Column]
        public int? KmPrimeiraOcorrencia
        {
            get => _kmPrimeiraOcorrencia;
            set { if (!Nullable.Equals(_kmPrimeiraOcorrencia, value)) { _kmPrimeiraOcorrencia = value; OnPropertyChanged("KmPrimeiraOcorrencia"); } }
        }

        [Column]
        public DateTime? DataPrimeiraOcorrencia
        {
            get => _dataPrimeiraOcorrencia;
            set { if (!Nullable.Equals(_dataPrimeiraOcorrencia, value)) { _dataPrimeiraOcorrencia = value; OnPropertyChanged("DataPrimeiraOcorrencia"); } }
        }

        /// <summary>
        /// The flag is stored in a smallint column rather than int, and LINQ to SQL converts
        /// between that integer and bool.
        /// </summary>
        [Column(DbType = "smallint")]
        public bool IsAtiva
        {
            get => _isAtiva;
            set { if (_isAtiva != value) { _isAtiva = value; OnPropertyChanged("IsAtiva"); } }
        }

        [Column]
        public string Observacoes
        {
            get => _observacoes;
            // Ordinal comparison means a change in letter case alone still notifies.
            set { if (!string.Equals(_observacoes, value, System.StringComparison.Ordinal)) { _observacoes = value; OnPropertyChanged("Observacoes"); } }
        }
    }
}
