/*
 * Maps one row of the SaldoInicialIRPF table: IdEmpresa, a reference date, IdConta and optional
 * debit and credit amounts, plus the generated key and version stamp. Every setter follows one
 * pattern: compare with the backing field, and only on a difference store the value and call
 * SendPropertyChanged with the property's name constant. Debit and credit are nullable, so an
 * amount can be absent rather than zero, and their setters treat null and 0 as different values.
 */
namespace DataAccess.Entity
{
    using Domain.entity;
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;

    [Table(Name="SaldoInicialIRPF")]
    public class SaldoInicialIRPFEntity : BasicEntity
    {
        /// <summary>
        /// Hidden from the debugger so only the properties appear. These fields are what each
        /// setter checks the new value against.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idEmpresa;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataDeReferencia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idConta;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? valorDebito;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal? valorCredito;

        /// <summary>
        /// The database fills this key on insert and LINQ to SQL writes it back, so a new object
        /// carries 0 until it has been submitted.
        /// </summary>
        [Column(IsDbGenerated=true, IsPrimaryKey=true)]
        public override int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                if (this.id != value)
                {
                    this.id = value;
                    this.SendPropertyChanged(PropertyNames.Id);
                }
            }
        }

        /// <summary>
        /// This is the version column used for optimistic concurrency. The equality test compares
        /// array references, so a fresh array with identical bytes still raises notification.
        /// </summary>
        [Column(IsVersion=true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this.timeStamp;
            }
            set
            {
                if (!object.Equals(this.timeStamp, value))
                {
                    this.timeStamp = value;
                    this.SendPropertyChanged(PropertyNames.TimeStamp);
                }
            }
        }

        [Column]
        public int IdEmpresa
        {
            get
            {
                return this.idEmpresa;
            }
            set
            {
                if (this.idEmpresa != value)
                {
                    this.idEmpresa = value;
                    this.SendPropertyChanged(PropertyNames.IdEmpresa);
                }
            }
        }

        [Column]
        public DateTime DataDeReferencia
        {
            get
            {
                return this.dataDeReferencia;
            }
            set
            {
                // DateTime.Equals compares ticks only and ignores Kind. Assigning the same instant
                // with a different Kind therefore neither stores the new Kind nor notifies.
                if (!DateTime.Equals(this.dataDeReferencia, value))
                {
                    this.dataDeReferencia = value;
                    this.SendPropertyChanged(PropertyNames.DataDeReferencia);
                }
            }
        }

        [Column]
        public int IdConta
        {
            get
            {
                return this.idConta;
            }
            set
            {
                if (this.idConta != value)
                {
                    this.idConta = value;
                    this.SendPropertyChanged(PropertyNames.IdConta);
                }
            }
        }

        [Column]
        public decimal? ValorDebito
        {
            get
            {
                return this.valorDebito;
            }
            set
            {
                // A change needs either a different underlying value or a different HasValue.
                // Going from null to 0 gives defaults 0 and 0, but HasValue is false against true,
                // so it counts as a change. Going from 5.0 to 5.00 compares equal as decimals, so
                // nothing is stored and the earlier scale stays.
                decimal? nullable = this.valorDebito;
                decimal? nullable2 = value;
                if (!((nullable.GetValueOrDefault() == nullable2.GetValueOrDefault()) && (nullable.HasValue == nullable2.HasValue)))
                {
                    this.valorDebito = value;
                    this.SendPropertyChanged(PropertyNames.ValorDebito);
                }
            }
        }

        [Column]
        public decimal? ValorCredito
        {
            get
            {
                return this.valorCredito;
            }
            set
            {
                // Uses the same null-aware comparison as ValorDebito, so null to 0 notifies and
                // 2.0 to 2.00 does not.
                decimal? nullable = this.valorCredito;
                decimal? nullable2 = value;
                if (!((nullable.GetValueOrDefault() == nullable2.GetValueOrDefault()) && (nullable.HasValue == nullable2.HasValue)))
                {
                    this.valorCredito = value;
                    this.SendPropertyChanged(PropertyNames.ValorCredito);
                }
            }
        }
    }
}
