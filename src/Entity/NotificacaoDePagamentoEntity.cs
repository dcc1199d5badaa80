/*
 * Maps a row of the NotificacaoDePagamento table for LINQ to SQL. Each column is a property over a
 * hidden private field. Its setter exits early when the new value equals the old one under the
 * type's own equality. Otherwise it stores the value and calls the inherited SendPropertyChanging
 * with the matching Properties member, so repeated assignments of the same value produce no
 * notifications. IdModeloDoRecibo is the only nullable value-type column, and the strings may also
 * hold null.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "NotificacaoDePagamento")]
    public class NotificacaoDePagamentoEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        /// <summary>
        /// A new instance holds 0 here; because of IsDbGenerated, the database fills in the key on
        /// insert.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get => this.id;
            set
            {
                if (this.id == value)
                    return;

                this.id = value;
                this.SendPropertyChanging(Properties.Id);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get => this.timeStamp;
            set
            {
                // Arrays are compared by reference, so only a different array instance, whatever
                // its bytes, counts as a new version value.
                if (Equals(this.timeStamp, value))
                    return;

                this.timeStamp = value;
                this.SendPropertyChanging(Properties.TimeStamp);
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
        private int idFornecedor;
        [Column]
        public int IdFornecedor
        {
            get => this.idFornecedor;
            set
            {
                if (this.idFornecedor == value)
                    return;

                this.idFornecedor = value;
                this.SendPropertyChanging(Properties.IdFornecedor);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorTotal;
        [Column]
        public decimal ValorTotal
        {
            get => this.valorTotal;
            set
            {
                // Scale is ignored, so replacing 100m with 100.00m is skipped, while 100.01m is
                // stored and announced.
                if (decimal.Equals(this.valorTotal, value))
                    return;

                this.valorTotal = value;
                this.SendPropertyChanging(Properties.ValorTotal);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataDoPagamento;
        [Column]
        public DateTime DataDoPagamento
        {
            get => this.dataDoPagamento;
            set
            {
                // Nothing here orders DataDoPagamento against DataDoEnvio. Either may be set
                // first, and each setter reports only its own change.
                if (DateTime.Equals(this.dataDoPagamento, value))
                    return;

                this.dataDoPagamento = value;
                this.SendPropertyChanging(Properties.DataDoPagamento);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataDoEnvio;
        [Column]
        public DateTime DataDoEnvio
        {
            get => this.dataDoEnvio;
            set
            {
                if (DateTime.Equals(this.dataDoEnvio, value))
                    return;

                this.dataDoEnvio = value;
                this.SendPropertyChanging(Properties.DataDoEnvio);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string formaDePagamento;
        [Column]
        public string FormaDePagamento
        {
            get => this.formaDePagamento;
            set
            {
                // Ordinal comparison is case-sensitive, so "abc" and "ABC" are different values.
                if (string.Equals(this.formaDePagamento, value, StringComparison.Ordinal))
                    return;

                this.formaDePagamento = value;
                this.SendPropertyChanging(Properties.FormaDePagamento);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idModeloDoRecibo;
        [Column]
        public int? IdModeloDoRecibo
        {
            get => this.idModeloDoRecibo;
            set
            {
                // Moving from a number to null, or the reverse, is stored and reported; null over
                // null is ignored.
                if (Equals(this.idModeloDoRecibo, value))
                    return;

                this.idModeloDoRecibo = value;
                this.SendPropertyChanging(Properties.IdModeloDoRecibo);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string email;
        [Column]
        public string Email
        {
            get => this.email;
            set
            {
                // No format check is made. Any string, null included, is accepted and only
                // compared ordinally with the current one.
                if (string.Equals(this.email, value, StringComparison.Ordinal))
                    return;

                this.email = value;
                this.SendPropertyChanging(Properties.Email);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string texto;
        [Column]
        public string Texto
        {
            get => this.texto;
            set
            {
                // A value differing from the stored one by a single trailing space still counts as
                // changed.
                if (string.Equals(this.texto, value, StringComparison.Ordinal))
                    return;

                this.texto = value;
                this.SendPropertyChanging(Properties.Texto);
            }
        }
    }
}
