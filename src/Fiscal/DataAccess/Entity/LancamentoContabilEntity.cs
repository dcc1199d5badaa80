/*
 * Maps one row of the LancamentoContabil table for LINQ to SQL. Each column is kept in a private
 * field behind a property whose setter stores the new value and calls the inherited
 * OnPropertyChanged only when it differs from the current one. Historico is passed through
 * LimitLength with 150 before it is stored. BOChanged is meant to be subscribed to another
 * object's PropertyChanged event. When that object reports IdOrigem, the value is read by
 * reflection and copied into this entity's own IdOrigem, which then notifies its own listeners if
 * the number changed.
 */
using Domain.entity;
using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Infra.TypeExtension;

namespace DataAccess.Entity
{
    [Table(Name = "LancamentoContabil")]
    public class LancamentoContabilEntity : BasicEntity
    {
        /// <summary>
        /// The fields are hidden from the debugger's variable view, so only the mapped properties
        /// appear there. Within this class, the property setters are the only members that write
        /// the fields.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;

        private string historico;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idEmpresa;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idAnoAgricola;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataReferencia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string numeroDocumento;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string origem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idOrigem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isPrevisao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isTransferenciaDeSaldo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataEHoraAtualizacao;

        /// <summary>
        /// The database assigns this key on insert and LINQ to SQL writes it back after the submit.
        /// Until then a new entity holds whatever Id was set on it, by default 0.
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
        
        /// <summary>
        /// LINQ to SQL uses this version column for optimistic concurrency. It sends the value in
        /// the WHERE clause of updates and deletes and refreshes it after each submit.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get => timeStamp;
            set
            {
                // object.Equals compares arrays by reference, so assigning a fresh array with the
                // same bytes still counts as a change and raises the notification.
                if((object.Equals(timeStamp, value) != true))
                {
                    timeStamp = value;
                    OnPropertyChanged(PropertyNames.TimeStamp);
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
        public int IdAnoAgricola
        {
            get => idAnoAgricola;
            set
            {
                if((idAnoAgricola != value))
                {
                    idAnoAgricola = value;
                    OnPropertyChanged(PropertyNames.IdAnoAgricola);
                }
            }
        }

        [Column]
        public DateTime DataReferencia
        {
            get => dataReferencia;
            set
            {
                // DateTime.Equals compares ticks only, so changing just the Kind of an equal
                // instant neither stores nor notifies.
                if((DateTime.Equals(dataReferencia, value) != true))
                {
                    dataReferencia = value;
                    OnPropertyChanged(PropertyNames.DataReferencia);
                }
            }
        }

        [Column]
        public string Historico
        {
            get
            {
                return historico;
            }
            set
            {
                // The check uses the incoming text before LimitLength is applied. A value that
                // LimitLength alters therefore never matches the stored result, and each such
                // assignment stores and notifies again.
                if((value != historico))
                {
                    historico = value.LimitLength(150);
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
                // Decimal equality is numeric, so 1.0m and 1.00m count as equal and a change of
                // scale alone is ignored.
                if((decimal.Equals(valor, value) != true))
                {
                    valor = value;
                    OnPropertyChanged(PropertyNames.Valor);
                }
            }
        }

        [Column]
        public string NumeroDocumento
        {
            get => numeroDocumento;
            set
            {
                // The comparison is ordinal and case-sensitive, and null equals only null.
                if((string.Equals(numeroDocumento, value) != true))
                {
                    numeroDocumento = value;
                    OnPropertyChanged(PropertyNames.NumeroDocumento);
                }
            }
        }

        [Column]
        public string Origem
        {
            get => origem;
            set
            {
                if((string.Equals(origem, value) != true))
                {
                    origem = value;
                    OnPropertyChanged(PropertyNames.Origem);
                }
            }
        }

        [Column]
        public int IdOrigem
        {
            get => idOrigem;
            set
            {
                if((idOrigem != value))
                {
                    idOrigem = value;
                    OnPropertyChanged(PropertyNames.IdOrigem);
                }
            }
        }

        /// <summary>
        /// The bool is mapped onto an int column, so false and true are written as 0 and 1.
        /// </summary>
        [Column(DbType = "int")]
        public bool IsPrevisao
        {
            get => isPrevisao;
            set
            {
                if((isPrevisao != value))
                {
                    isPrevisao = value;
                    OnPropertyChanged(PropertyNames.IsPrevisao);
                }
            }
        }

        [Column(DbType = "int")]
        public bool IsTransferenciaDeSaldo
        {
            get => isTransferenciaDeSaldo;
            set
            {
                if((isTransferenciaDeSaldo != value))
                {
                    isTransferenciaDeSaldo = value;
                    OnPropertyChanged(PropertyNames.IsTransferenciaDeSaldo);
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

        /// <summary>
        /// Handler for a PropertyChanged event raised by another object. It acts only on the name
        /// "IdOrigem" and ignores every other property name.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IdOrigem")
            {
                try
                {
                    // The property is looked up by name on the sender's runtime type. If the
                    // sender has no IdOrigem, the value is null, or it is not a boxed int, the
                    // exception is swallowed and this entity's IdOrigem keeps its old value.
                    IdOrigem = (int)sender.GetType().GetProperty("IdOrigem").GetValue(sender, null);
                }
                catch 
                { }
            }
        }
    }
}
