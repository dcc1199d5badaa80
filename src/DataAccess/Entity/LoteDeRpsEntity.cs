/*
 * Maps one row of the LoteDeRPS table to an object for LINQ to SQL, and each mapped column is
 * exposed as a property over a private field. Every setter follows one rule: it stores the value
 * and calls NotifyPropertyChanging from BasicEntity only when the new value differs from the
 * current one. Id is not generated by the database, so it must be supplied by the code that
 * creates the entity.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.SqlClient;
using System.Diagnostics;
using Domain.entity;
using Domain.helper;
using Constants;
using System.Diagnostics.CodeAnalysis;

namespace DataAccess.Entity
{
    [Table(Name = "LoteDeRPS")]
    public class LoteDeRPSEntity : BasicEntity
    {
        #region atributos da tabela

        /// <summary>
        /// IsDbGenerated is false, so the caller must set Id before the row is inserted, and LINQ
        /// to SQL sends that value as the key.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = false)]
        public override int Id
        {
            get { return this.id; }
            set
            {
                if (this.id != value)
                {
                    this.id = value;
                    this.NotifyPropertyChanging(PropertyNames.Id);
                }
            }
        }

        /// <summary>
        /// Version column for optimistic concurrency that LINQ to SQL checks on update and delete
        /// and refreshes after writes; the reference comparison in the setter treats any new array
        /// as a change.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return this.timeStamp; }
            set
            {
                if (this.timeStamp != value)
                {
                    this.timeStamp = value;
                    this.NotifyPropertyChanging(PropertyNames.TimeStamp);
                }
            }
        }

        [Column]
        public int IdEmpresa
        {
            get { return this.idEmpresa; }
            set
            {
                if (this.idEmpresa != value)
                {
                    this.idEmpresa = value;
                    this.NotifyPropertyChanging(PropertyNames.IdEmpresa);
                }
            }
        }

        [Column]
        public int NumeroDoLote
        {
            get { return this.numeroDoLote; }
            set
            {
                if (this.numeroDoLote != value)
                {
                    this.numeroDoLote = value;
                    this.NotifyPropertyChanging(PropertyNames.NumeroDoLote);
                }
            }
        }

        /// <summary>
        /// Nullable: assigning null over null is not a change, while going from null to a date, or
        /// back, is.
        /// </summary>
        [Column]
        public Nullable<DateTime> DataRecebimento
        {
            get { return this.dataRecebimento; }
            set
            {
                if (this.dataRecebimento != value)
                {
                    this.dataRecebimento = value;
                    this.NotifyPropertyChanging(PropertyNames.DataRecebimento);
                }
            }
        }

        [Column]
        public string NumeroProtocolo
        {
            get { return this.numeroProtocolo; }
            set
            {
                // String != compares contents, so assigning an equal string built elsewhere sends
                // no notification.
                if (this.numeroProtocolo != value)
                {
                    this.numeroProtocolo = value;
                    this.NotifyPropertyChanging(PropertyNames.NumeroProtocolo);
                }
            }
        }

        /// <summary>
        /// Stored as a plain int, and this setter puts no range on it, so any integer is accepted.
        /// </summary>
        [Column]
        public int Situacao
        {
            get { return this.situacao; }
            set
            {
                if (this.situacao != value)
                {
                    this.situacao = value;
                    this.NotifyPropertyChanging(PropertyNames.Situacao);
                }
            }
        }
        #endregion

        /// <summary>
        /// Fields are hidden from the debugger, so inspection shows the mapped properties; LINQ to
        /// SQL reads and writes the columns through those properties, since the Column attributes
        /// sit on them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idEmpresa;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int numeroDoLote;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<DateTime> dataRecebimento;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string numeroProtocolo;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int situacao;
    }
}
