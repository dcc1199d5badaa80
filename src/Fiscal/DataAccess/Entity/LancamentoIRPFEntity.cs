/*
 * Maps one row of the LancamentoIRPF table for LINQ to SQL. Each column is kept in a private field
 * behind a property that stores a new value and calls the inherited OnPropertyChanged only when it
 * differs from the current one. Id is filled in by the database, and TimeStamp is the row version
 * LINQ to SQL checks on update and delete. Unlike LancamentoContabilEntity, IdOrigem here is
 * nullable, Historico is stored without LimitLength, and there is no handler copying values from
 * another object.
 */
using Domain.entity;
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
    [Table(Name = "LancamentoIRPF")]
    public class LancamentoIRPFEntity : BasicEntity
    {
        /// <summary>
        /// Hidden from the debugger, so only the mapped properties appear when inspecting an
        /// instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Nullable<int> idOrigem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idEmpresa;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataReferencia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string numeroDocumento;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string historico;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isEncerramentoDeExercicio;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataEHoraAtualizacao;

        /// <summary>
        /// The key is generated on insert and copied back by LINQ to SQL. Before that, a new entity
        /// holds whatever Id was set on it, by default 0.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get => id;
            set
            {
                if((id != value))
                {
                    id = value;
                    OnPropertyChanged(PropertyNames.Id);
                }
            }
        }
        
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get => timeStamp;
            set
            {
                // Arrays are compared by reference, so a new array with identical bytes still
                // raises the notification.
                if((object.Equals(timeStamp, value) != true))
                {
                    timeStamp = value;
                    OnPropertyChanged(PropertyNames.TimeStamp);
                }
            }
        }

        /// <summary>
        /// A null here is written as a database NULL. Nullable.Equals treats two nulls as equal and
        /// null versus any number, including 0, as different.
        /// </summary>
        [Column]
        public System.Nullable<int> IdOrigem
        {
            get => idOrigem;
            set
            {
                if((System.Nullable.Equals(idOrigem, value) != true))
                {
                    idOrigem = value;
                    OnPropertyChanged(PropertyNames.IdOrigem);
                }
            }
        }

        [Column]
        public int IdEmpresa
        {
            get => idEmpresa;
            set
            {
                if((idEmpresa != value))
                {
                    idEmpresa = value;
                    OnPropertyChanged(PropertyNames.IdEmpresa);
                }
            }
        }

        [Column]
        public DateTime DataReferencia
        {
            get => dataReferencia;
            set
            {
                // Only the ticks are compared, so a value that differs only in DateTimeKind is
                // treated as unchanged.
                if((DateTime.Equals(dataReferencia, value) != true))
                {
                    dataReferencia = value;
                    OnPropertyChanged(PropertyNames.DataReferencia);
                }
            }
        }

        [Column]
        public string NumeroDocumento
        {
            get => numeroDocumento;
            set
            {
                if((string.Equals(numeroDocumento, value) != true))
                {
                    numeroDocumento = value;
                    OnPropertyChanged(PropertyNames.NumeroDocumento);
                }
            }
        }

        [Column]
        public string Historico
        {
            get => historico;
            set
            {
                // The comparison is ordinal and case-sensitive: replacing "abc" with "ABC" stores
                // and notifies. The text is stored exactly as given, with no length limit.
                if((string.Equals(historico, value) != true))
                {
                    historico = value;
                    OnPropertyChanged(PropertyNames.Historico);
                }
            }
        }

        [Column]
        public decimal Valor
        {
            get => valor;
            set
            {
                // Decimal comparison is by numeric value, so 10m replacing 10.00m is ignored and
                // the stored scale stays as it was.
                if((decimal.Equals(valor, value) != true))
                {
                    valor = value;
                    OnPropertyChanged(PropertyNames.Valor);
                }
            }
        }

        /// <summary>
        /// Stored in a smallint column, so false and true are written as 0 and 1.
        /// </summary>
        [Column(DbType = "smallint")]
        public bool IsEncerramentoDeExercicio
        {
            get => isEncerramentoDeExercicio;
            set
            {
                if((isEncerramentoDeExercicio != value))
                {
                    isEncerramentoDeExercicio = value;
                    OnPropertyChanged(PropertyNames.IsEncerramentoDeExercicio);
                }
            }
        }

        [Column]
        public DateTime DataEHoraAtualizacao
        {
            get => dataEHoraAtualizacao;
            set
            {
                if((DateTime.Equals(dataEHoraAtualizacao, value) != true))
                {
                    dataEHoraAtualizacao = value;
                    OnPropertyChanged(PropertyNames.DataEHoraAtualizacao);
                }
            }
        }
    }
}
