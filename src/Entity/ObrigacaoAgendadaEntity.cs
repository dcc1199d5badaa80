/*
 * Maps a row of the ObrigacaoAgendada table for LINQ to SQL. Id and TimeStamp keep no field here:
 * their overrides forward to BasicEntity's own implementations and exist to attach the key and
 * version mapping attributes. Every other column uses a local pattern. The setter compares,
 * returns early on equality, and otherwise stores the value and calls SendPropertyChanging with
 * its Properties member.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name = "ObrigacaoAgendada")]
    public class ObrigacaoAgendadaEntity : BasicEntity
    {
        /// <summary>
        /// Get and set go straight to base.Id, so whatever handling BasicEntity gives Id is what
        /// runs. This override adds only the primary-key, database-generated mapping.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get => base.Id;
            set => base.Id = value;
        }
        /// <summary>
        /// As with Id, storage stays in the base class. IsVersion marks the column LINQ to SQL
        /// checks for concurrent updates.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get => base.TimeStamp;
            set => base.TimeStamp = value;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idCliente;
        [Column]
        public int IdCliente
        {
            get => this.idCliente;
            set
            {
                // IdCliente is a plain int, so it cannot be null and reads 0 until assigned.
                if (this.idCliente == value)
                    return;

                this.idCliente = value;
                this.SendPropertyChanging(Properties.IdCliente);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idObrigacao;
        [Column]
        public int? IdObrigacao
        {
            get => this.idObrigacao;
            set
            {
                // Unlike IdCliente, this may be null, so a row can be held without it. Changing
                // null to 7 or 7 to null is stored and reported.
                if (Equals(this.idObrigacao, value))
                    return;

                this.idObrigacao = value;
                this.SendPropertyChanging(Properties.IdObrigacao);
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
                if (Equals(this.idUsuario, value))
                    return;

                this.idUsuario = value;
                this.SendPropertyChanging(Properties.IdUsuario);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataAgendada;
        [Column]
        public DateTime DataAgendada
        {
            get => this.dataAgendada;
            set
            {
                // DataAgendada is non-nullable and reads DateTime.MinValue until assigned.
                // Equality is by ticks, ignoring Kind.
                if (DateTime.Equals(this.dataAgendada, value))
                    return;

                this.dataAgendada = value;
                this.SendPropertyChanging(Properties.DataAgendada);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nome;
        [Column]
        public string Nome
        {
            get => this.nome;
            set
            {
                if (string.Equals(this.nome, value, StringComparison.Ordinal))
                    return;

                this.nome = value;
                this.SendPropertyChanging(Properties.Nome);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string situacao;
        [Column]
        public string Situacao
        {
            get => this.situacao;
            set
            {
                // No set of allowed values is enforced here. Any string is accepted, and "x" and
                // "X" are distinct changes under ordinal comparison.
                if (string.Equals(this.situacao, value, StringComparison.Ordinal))
                    return;

                this.situacao = value;
                this.SendPropertyChanging(Properties.Situacao);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string numeroDocumento;
        [Column]
        public string NumeroDocumento
        {
            get => this.numeroDocumento;
            set
            {
                if (string.Equals(this.numeroDocumento, value, StringComparison.Ordinal))
                    return;

                this.numeroDocumento = value;
                this.SendPropertyChanging(Properties.NumeroDocumento);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? dataDaUltimaAtualizacao;
        [Column]
        public DateTime? DataDaUltimaAtualizacao
        {
            get => this.dataDaUltimaAtualizacao;
            set
            {
                // Nothing in this class stamps the date automatically; callers must assign it.
                // Assigning the same moment, or null over null, is ignored.
                if (Nullable.Equals(this.dataDaUltimaAtualizacao, value))
                    return;

                this.dataDaUltimaAtualizacao = value;
                this.SendPropertyChanging(Properties.DataDaUltimaAtualizacao);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string observacao;
        [Column]
        public string Observacao
        {
            get => this.observacao;
            set
            {
                // Null and "" differ under this comparison, so switching between them counts as a
                // change.
                if (string.Equals(this.observacao, value, StringComparison.Ordinal))
                    return;

                this.observacao = value;
                this.SendPropertyChanging(Properties.Observacao);
            }
        }
    }
}
