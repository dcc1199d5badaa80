/*
 * Maps one row of the NotaDeDebito table to an object for LINQ to SQL, with each column exposed as
 * a property over a private backing field. Every setter follows one pattern. It compares the
 * incoming value with the stored one using an equality suited to its type, and returns with no
 * side effects when they match. Otherwise it stores the value and passes the matching Properties
 * member to SendPropertyChanging, inherited from BasicEntity. Id and TimeStamp override base
 * members so the key and row-version mapping attributes can sit on this class.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "NotaDeDebito")]
    public class NotaDeDebitoEntity : BasicEntity
    {
        /// <summary>
        /// DebuggerBrowsable(Never) hides the backing field, so the debugger shows each value once,
        /// through its property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        /// <summary>
        /// IsDbGenerated lets the database assign the key on insert, and LINQ to SQL writes it back
        /// after SubmitChanges, so a new instance reads 0 until then.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get => this.id;
            set
            {
                // The early return makes assigning the current value, such as 5 over 5, produce no
                // notification.
                if (this.id == value)
                    return;

                this.id = value;
                this.SendPropertyChanging(Properties.Id);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        /// <summary>
        /// IsVersion marks this as the row-version column that LINQ to SQL checks for optimistic
        /// concurrency when updating or deleting the row.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get => this.timeStamp;
            set
            {
                // Static Equals on two byte arrays compares references, not contents, so a new
                // array holding identical bytes still counts as a change and is stored and
                // announced.
                if (Equals(this.timeStamp, value))
                    return;

                this.timeStamp = value;
                this.SendPropertyChanging(Properties.TimeStamp);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataDeEmissao;
        [Column]
        public DateTime DataDeEmissao
        {
            get => this.dataDeEmissao;
            set
            {
                // DateTime.Equals compares ticks only, so a value differing just in Kind (Local
                // versus Utc at the same ticks) is treated as unchanged.
                if (DateTime.Equals(this.dataDeEmissao, value))
                    return;

                this.dataDeEmissao = value;
                this.SendPropertyChanging(Properties.DataDeEmissao);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idEmpresa;
        [Column]
        public int IdEmpresa
        {
            get => this.idEmpresa;
            set
            {
                if (this.idEmpresa == value)
                    return;

                this.idEmpresa = value;
                this.SendPropertyChanging(Properties.IdEmpresa);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idCliente;
        [Column]
        public int IdCliente
        {
            get => this.idCliente;
            set
            {
                if (this.idCliente == value)
                    return;

                this.idCliente = value;
                this.SendPropertyChanging(Properties.IdCliente);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idContaCredito;
        [Column]
        public int IdContaCredito
        {
            get => this.idContaCredito;
            set
            {
                if (this.idContaCredito == value)
                    return;

                this.idContaCredito = value;
                this.SendPropertyChanging(Properties.IdContaCredito);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idUnidadeDeNegocio;
        [Column]
        public int? IdUnidadeDeNegocio
        {
            get => this.idUnidadeDeNegocio;
            set
            {
                // Static Equals boxes both nullables: null against null is equal and null against
                // 3 is not, so clearing the value to null is stored and announced.
                if (Equals(this.idUnidadeDeNegocio, value))
                    return;

                this.idUnidadeDeNegocio = value;
                this.SendPropertyChanging(Properties.IdUnidadeDeNegocio);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idCentroDeCusto;
        [Column]
        public int? IdCentroDeCusto
        {
            get => this.idCentroDeCusto;
            set
            {
                if (Equals(this.idCentroDeCusto, value))
                    return;

                this.idCentroDeCusto = value;
                this.SendPropertyChanging(Properties.IdCentroDeCusto);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorDoDesconto;
        [Column]
        public decimal ValorDoDesconto
        {
            get => this.valorDoDesconto;
            set
            {
                // decimal.Equals compares numeric value and ignores scale, so replacing 10.5m with
                // 10.50m is skipped and 10.5m stays stored.
                if (decimal.Equals(this.valorDoDesconto, value))
                    return;

                this.valorDoDesconto = value;
                this.SendPropertyChanging(Properties.ValorDoDesconto);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string observacoes;
        [Column]
        public string Observacoes
        {
            get => this.observacoes;
            set
            {
                // Ordinal comparison is case-sensitive and treats null and the empty string as
                // different, so null to "" or "a" to "A" counts as a change.
                if (string.Equals(this.observacoes, value, StringComparison.Ordinal))
                    return;

                this.observacoes = value;
                this.SendPropertyChanging(Properties.Observacoes);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nomeDoContato;
        [Column]
        public string NomeDoContato
        {
            get => this.nomeDoContato;
            set
            {
                if (string.Equals(this.nomeDoContato, value, StringComparison.Ordinal))
                    return;

                this.nomeDoContato = value;
                this.SendPropertyChanging(Properties.NomeDoContato);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? dataDeReferenciaInicial;
        [Column]
        public DateTime? DataDeReferenciaInicial
        {
            get => this.dataDeReferenciaInicial;
            set
            {
                // Nullable.Equals is true when both are null or both hold equal dates, so moving
                // between null and a date always counts as a change.
                if (Nullable.Equals(this.dataDeReferenciaInicial, value))
                    return;

                this.dataDeReferenciaInicial = value;
                this.SendPropertyChanging(Properties.DataDeReferenciaInicial);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? dataDeReferenciaFinal;
        [Column]
        public DateTime? DataDeReferenciaFinal
        {
            get => this.dataDeReferenciaFinal;
            set
            {
                // No check ties this to DataDeReferenciaInicial; either date can be set or left
                // null independently.
                if (Nullable.Equals(this.dataDeReferenciaFinal, value))
                    return;

                this.dataDeReferenciaFinal = value;
                this.SendPropertyChanging(Properties.DataDeReferenciaFinal);
            }
        }
    }
}
