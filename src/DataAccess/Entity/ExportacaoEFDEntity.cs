/*
 * Maps one row of the ExportacaoEFD table for LINQ to SQL: the IdInscricaoEstadual it belongs to,
 * when it was carried out, a CodigoFinalidade, and a period from DataInicial to DataFinal. Each
 * setter stores the value and calls OnEntityPropertyChanged only when it differs from the current
 * one. Id and TimeStamp override BasicEntity members and hold the generated key and the row
 * version.
 */
using Domain.entity;
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
    [Table(Name = "ExportacaoEFD")]
    public class ExportacaoEFDEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _idInscricaoEstadual;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _dataDeRealizacao;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String _codigoFinalidade;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _dataInicial;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _dataFinal;

        /// <summary>
        /// Id is 0 until the row is inserted. The database then assigns the value, and LINQ to SQL
        /// writes it back through the setter.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get => _id;
            set
            {
                if (_id == value)
                    return;

                _id = value;
                OnEntityPropertyChanged(nameof(Id));
            }
        }

        /// <summary>
        /// This row version is checked on update and delete. The setter compares arrays by
        /// reference, so a freshly read array raises a notification even when its bytes are equal.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get => _timeStamp;
            set
            {
                if (Equals(_timeStamp, value))
                    return;
                _timeStamp = value;
                OnEntityPropertyChanged(nameof(TimeStamp));
            }
        }

        [Column]
        public int IdInscricaoEstadual
        {
            get => _idInscricaoEstadual;
            set
            {
                if (_idInscricaoEstadual == value)
                    return;

                _idInscricaoEstadual = value;
                OnEntityPropertyChanged(nameof(IdInscricaoEstadual));
            }
        }

        [Column]
        public DateTime DataDeRealizacao
        {
            get => _dataDeRealizacao;
            set
            {
                // DateTime.Equals compares ticks only and ignores Kind. Changing a value from
                // local to UTC with the same ticks is therefore not treated as a change.
                if (DateTime.Equals(_dataDeRealizacao, value))
                    return;

                _dataDeRealizacao = value;
                OnEntityPropertyChanged(nameof(DataDeRealizacao));
            }
        }

        [Column]
        public String CodigoFinalidade
        {
            get => _codigoFinalidade;
            set
            {
                if (String.Equals(_codigoFinalidade, value, StringComparison.Ordinal))
                    return;

                _codigoFinalidade = value;
                OnEntityPropertyChanged(nameof(CodigoFinalidade));
            }
        }

        [Column]
        public DateTime DataInicial
        {
            get => _dataInicial;
            set
            {
                if (DateTime.Equals(_dataInicial, value))
                    return;

                _dataInicial = value;
                OnEntityPropertyChanged(nameof(DataInicial));
            }
        }

        /// <summary>
        /// No ordering between DataInicial and DataFinal is enforced here; any pair of dates is
        /// stored as given.
        /// </summary>
        [Column]
        public DateTime DataFinal
        {
            get => _dataFinal;
            set
            {
                if (DateTime.Equals(_dataFinal, value))
                    return;

                _dataFinal = value;
                OnEntityPropertyChanged(nameof(DataFinal));
            }
        }

    }
}
