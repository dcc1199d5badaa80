/*
 * Maps one row of the TipoDeOcorrenciaDeCobranca table: a generated key, a version stamp and four
 * strings, CodigoDoBanco, CodigoDaOcorrencia, Descricao and Significado. Every setter returns
 * early when the new value equals the backing field. Otherwise it stores the value and calls
 * SendPropertyChanged with that property's name constant, so listeners hear only about real edits.
 */
namespace DataAccess.Entity
{
    using Domain.entity;
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;

    [Table(Name="TipoDeOcorrenciaDeCobranca")]
    public class TipoDeOcorrenciaDeCobrancaEntity : BasicEntity
    {
        /// <summary>
        /// These are hidden from debugger views so only the mapped properties show. Each holds the
        /// value its setter compares with.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string codigoDoBanco;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string codigoDaOcorrencia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string descricao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string significado;

        /// <summary>
        /// The database assigns this key on insert and LINQ to SQL writes it back, so a new object
        /// holds 0 until submitted.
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
        /// This version column is compared by array reference, so any newly assigned array
        /// notifies, even when its bytes match.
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
        public string CodigoDoBanco
        {
            get
            {
                return this.codigoDoBanco;
            }
            // Codes are compared ordinally with no trimming or padding. "01" and "1" are therefore
            // different values, and a change between them is stored and notified.
            set
            {
                if (string.Equals(this.codigoDoBanco, value, StringComparison.Ordinal))
                    return;
                {
                    this.codigoDoBanco = value;
                    this.SendPropertyChanged(PropertyNames.CodigoDoBanco);
                }
            }
        }

        [Column]
        public string CodigoDaOcorrencia
        {
            get
            {
                return this.codigoDaOcorrencia;
            }
            set
            {
                if (string.Equals(this.codigoDaOcorrencia, value, StringComparison.Ordinal))
                    return;
                {
                    this.codigoDaOcorrencia = value;
                    this.SendPropertyChanged(PropertyNames.CodigoDaOcorrencia);
                }
            }
        }

        [Column]
        public string Descricao
        {
            get
            {
                return this.descricao;
            }
            // As with the codes, the block below is skipped only on an exact ordinal match,
            // including null against null. Null against an empty string is a change.
            set
            {
                if (string.Equals(this.descricao, value, StringComparison.Ordinal))
                    return;
                {
                    this.descricao = value;
                    this.SendPropertyChanged(PropertyNames.Descricao);
                }
            }
        }

        [Column]
        public string Significado
        {
            get
            {
                return this.significado;
            }
            set
            {
                if (string.Equals(this.significado, value, StringComparison.Ordinal))
                    return;
                {
                    this.significado = value;
                    this.SendPropertyChanged(PropertyNames.Significado);
                }
            }
        }
    }
}
