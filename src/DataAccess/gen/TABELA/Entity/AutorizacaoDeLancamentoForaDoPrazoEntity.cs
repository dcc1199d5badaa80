/*
 * Maps rows of the AutorizacaoDeLancamentoForaDoPrazo table for LINQ to SQL. A row holds a user
 * id, a reference date range, a validity date range, creation data, optional cancellation data and
 * a reason text. Each setter compares the incoming value with its private field, and only on a
 * difference stores it and calls NotifyPropertyChanged from BasicEntity. DataEHoraDoCancelamento
 * and IdUsuarioCancelador are nullable and stay null until set, while the creation columns are
 * non-nullable. No rule in this class keeps the two nullable fields consistent with each other or
 * keeps the date ranges ordered.
 */
using Domain.entity;
using System;
using System.Diagnostics;
using System.Data.Linq.Mapping;

namespace DataAccess.Entity
{
    /// <summary>
    /// Entidade que representa a tabela 'AutorizacaoDeLancamentoForaDoPrazo' do banco de dados.
    /// </summary>
    [Table(Name = "AutorizacaoDeLancamentoForaDoPrazo")]
    public class AutorizacaoDeLancamentoForaDoPrazoEntity : BasicEntity
    {
        /// <summary>
        /// Hidden from debugger windows, like every backing field here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid _uid;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _idUsuario;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _dataDeReferenciaInicial;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _dataDeReferenciaFinal;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _dataDeVigenciaInicial;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _dataDeVigenciaFinal;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _dataEHoraDaCriacao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? _dataEHoraDoCancelamento;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _idUsuarioCriador;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _idUsuarioCancelador;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _motivo;

        #region Propriedades

        /// <summary>
        /// Primary key generated by the database, filled in after SubmitChanges inserts the row.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    NotifyPropertyChanged(PropertyNames.Id);
                }
            }
        }

        /// <summary>
        /// Row version. LINQ to SQL adds it to the WHERE clause of updates and deletes and reports
        /// a change conflict when the stored version has moved on.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return _timeStamp; }
            set
            {
                // Compares array references, so a new byte array with equal content still
                // notifies.
                if (!object.Equals(_timeStamp, value))
                {
                    _timeStamp = value;
                    NotifyPropertyChanged(PropertyNames.TimeStamp);
                }
            }
        }

        /// <summary>
        /// A Guid column separate from the integer key. It is not marked as database-generated, so
        /// an insert sends whatever value was set here.
        /// </summary>
        [Column]
        public Guid Uid
        {
            get { return _uid; }
            set
            {
                // Guid inequality compares values, so assigning an equal Guid from another source
                // raises nothing.
                if (_uid != value)
                {
                    _uid = value;
                    NotifyPropertyChanged(PropertyNames.Uid);
                }
            }
        }

        [Column]
        public int IdUsuario
        {
            get { return _idUsuario; }
            set
            {
                if (_idUsuario != value)
                {
                    _idUsuario = value;
                    NotifyPropertyChanged(PropertyNames.IdUsuario);
                }
            }
        }

        [Column]
        public DateTime DataDeReferenciaInicial
        {
            get { return _dataDeReferenciaInicial; }
            set
            {
                // DateTime.Equals compares ticks only and ignores Kind, so a Local and a Utc value
                // with equal ticks count as unchanged.
                if (!DateTime.Equals(_dataDeReferenciaInicial, value))
                {
                    _dataDeReferenciaInicial = value;
                    NotifyPropertyChanged(PropertyNames.DataDeReferenciaInicial);
                }
            }
        }

        [Column]
        public DateTime DataDeReferenciaFinal
        {
            get { return _dataDeReferenciaFinal; }
            set
            {
                if (!DateTime.Equals(_dataDeReferenciaFinal, value))
                {
                    _dataDeReferenciaFinal = value;
                    NotifyPropertyChanged(PropertyNames.DataDeReferenciaFinal);
                }
            }
        }

        [Column]
        public DateTime DataDeVigenciaInicial
        {
            get { return _dataDeVigenciaInicial; }
            set
            {
                // Nothing checks that the validity start comes before its end, or that the
                // reference range lies within it.
                if (!DateTime.Equals(_dataDeVigenciaInicial, value))
                {
                    _dataDeVigenciaInicial = value;
                    NotifyPropertyChanged(PropertyNames.DataDeVigenciaInicial);
                }
            }
        }

        [Column]
        public DateTime DataDeVigenciaFinal
        {
            get { return _dataDeVigenciaFinal; }
            set
            {
                if (!DateTime.Equals(_dataDeVigenciaFinal, value))
                {
                    _dataDeVigenciaFinal = value;
                    NotifyPropertyChanged(PropertyNames.DataDeVigenciaFinal);
                }
            }
        }

        [Column]
        public DateTime DataEHoraDaCriacao
        {
            get { return _dataEHoraDaCriacao; }
            set
            {
                // Non-nullable: before it is set, the field holds DateTime.MinValue, and that is
                // what an insert would send.
                if (!DateTime.Equals(_dataEHoraDaCriacao, value))
                {
                    _dataEHoraDaCriacao = value;
                    NotifyPropertyChanged(PropertyNames.DataEHoraDaCriacao);
                }
            }
        }

        /// <summary>
        /// A null value is written as a database NULL.
        /// </summary>
        [Column]
        public DateTime? DataEHoraDoCancelamento
        {
            get { return _dataEHoraDoCancelamento; }
            set
            {
                // Nullable.Equals treats two nulls as equal and null against any value as
                // different. With values on both sides, it compares ticks as DateTime.Equals does.
                if (!System.Nullable.Equals(_dataEHoraDoCancelamento, value))
                {
                    _dataEHoraDoCancelamento = value;
                    NotifyPropertyChanged(PropertyNames.DataEHoraDoCancelamento);
                }
            }
        }

        [Column]
        public int IdUsuarioCriador
        {
            get { return _idUsuarioCriador; }
            set
            {
                if (_idUsuarioCriador != value)
                {
                    _idUsuarioCriador = value;
                    NotifyPropertyChanged(PropertyNames.IdUsuarioCriador);
                }
            }
        }

        /// <summary>
        /// A nullable integer, independent of DataEHoraDoCancelamento; setting one does not set the
        /// other.
        /// </summary>
        [Column]
        public int? IdUsuarioCancelador
        {
            get { return _idUsuarioCancelador; }
            set
            {
                // Two nulls compare equal, so clearing a field that is already null notifies
                // nothing. Changing null to 5, or 5 to null, does notify.
                if (!System.Nullable.Equals(_idUsuarioCancelador, value))
                {
                    _idUsuarioCancelador = value;
                    NotifyPropertyChanged(PropertyNames.IdUsuarioCancelador);
                }
            }
        }

        [Column]
        public string Motivo
        {
            get { return _motivo; }
            set
            {
                // Ordinal, case-sensitive comparison; a change from null to any text notifies.
                if (!string.Equals(_motivo, value, StringComparison.Ordinal))
                {
                    _motivo = value;
                    NotifyPropertyChanged(PropertyNames.Motivo);
                }
            }
        }

        #endregion
    }
}
