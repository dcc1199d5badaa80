/*
 * Maps a row of the NotificacaoDeObrigacao table for LINQ to SQL. Each column pairs a private
 * field with a setter that stores a new value and reports it through SendPropertyChanging only
 * when it differs from the current one. The Id and TimeStamp overrides carry the generated-key and
 * row-version mappings. The other columns give no Name, so LINQ to SQL uses each property's name
 * as the column name.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "NotificacaoDeObrigacao")]
    public class NotificacaoDeObrigacaoEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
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
        /// <summary>
        /// The version array is compared by reference, so assigning a different array instance with
        /// the same bytes still triggers a notification.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get => this.timeStamp;
            set
            {
                if (Equals(this.timeStamp, value))
                    return;

                this.timeStamp = value;
                this.SendPropertyChanging(Properties.TimeStamp);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataEnvio;
        [Column]
        public DateTime DataEnvio
        {
            get => this.dataEnvio;
            set
            {
                // DataEnvio and DataVencimento are non-nullable, so an unassigned value is
                // DateTime.MinValue rather than null. The tick comparison here ignores Kind.
                if (DateTime.Equals(this.dataEnvio, value))
                    return;

                this.dataEnvio = value;
                this.SendPropertyChanging(Properties.DataEnvio);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataVencimento;
        [Column]
        public DateTime DataVencimento
        {
            get => this.dataVencimento;
            set
            {
                if (DateTime.Equals(this.dataVencimento, value))
                    return;

                this.dataVencimento = value;
                this.SendPropertyChanging(Properties.DataVencimento);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idObrigacao;
        [Column]
        public int IdObrigacao
        {
            get => this.idObrigacao;
            set
            {
                if (this.idObrigacao == value)
                    return;

                this.idObrigacao = value;
                this.SendPropertyChanging(Properties.IdObrigacao);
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
        private int? idUsuario;
        [Column]
        public int? IdUsuario
        {
            get => this.idUsuario;
            set
            {
                // IdUsuario is the only nullable integer here. Null and a number compare unequal,
                // so setting it to null or back is stored and reported.
                if (Equals(this.idUsuario, value))
                    return;

                this.idUsuario = value;
                this.SendPropertyChanging(Properties.IdUsuario);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int numeroDoAviso;
        /// <summary>
        /// The column is declared smallint while the property is int, so only values from -32768 to
        /// 32767 fit the column. The setter itself accepts any int.
        /// </summary>
        [Column(DbType = "smallint")]
        public int NumeroDoAviso
        {
            get => this.numeroDoAviso;
            set
            {
                if (this.numeroDoAviso == value)
                    return;

                this.numeroDoAviso = value;
                this.SendPropertyChanging(Properties.NumeroDoAviso);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string destinatarios;
        [Column]
        public string Destinatarios
        {
            get => this.destinatarios;
            set
            {
                // Ordinal comparison means any difference in case, spacing or character order
                // counts as a change.
                if (string.Equals(this.destinatarios, value, StringComparison.Ordinal))
                    return;

                this.destinatarios = value;
                this.SendPropertyChanging(Properties.Destinatarios);
            }
        }
    }
}
