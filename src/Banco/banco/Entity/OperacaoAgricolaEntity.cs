/*
 * Maps one row of the OperacaoAgricola table for LINQ to SQL: a name, a unit-of-measure link and
 * an active flag. Every property setter stores a value only when it differs from the current one,
 * then calls OnPropertyChanged with its NomesDePropriedades name.
 */
using Domain.entity;
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.util;
using MySql.Data.MySqlClient;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;

namespace DataAccess.Entity
{
    [Table(Name = "OperacaoAgricola")]
    public class OperacaoAgricolaEntity : BasicEntity
    {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nome;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idUnidadeDeMedida;

        #region Base Atributes
        /// <summary>
        /// Database-generated key, read back by LINQ to SQL after insert.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get { return this.id; }
            set
            {
                if (this.id != value)
                {
                    this.id = value;
                    this.OnPropertyChanged(NomesDePropriedades.Id);
                }
            }
        }

        /// <summary>
        /// Version column for optimistic concurrency. It is compared by array reference, so a fresh
        /// array always counts as a change.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return this.timeStamp; }
            set
            {
                if (Object.Equals(this.timeStamp, value) == false)
                {
                    this.timeStamp = value;
                    this.OnPropertyChanged(NomesDePropriedades.TimeStamp);
                }
            }
        }
        #endregion

        [Column]
        public String Nome
        {
            get { return this.nome; }
            set
            {
                if (string.Equals(this.nome, value) == false)
                {
                    this.nome = value;
                    this.OnPropertyChanged(NomesDePropriedades.Nome);
                }
            }
        }

        [Column]
        public int IdUnidadeDeMedida
        {
            get { return this.idUnidadeDeMedida; }
            set
            {
                if (this.idUnidadeDeMedida != value)
                {
                    this.idUnidadeDeMedida = value;
                    this.OnPropertyChanged(NomesDePropriedades.IdUnidadeDeMedida);
                }
            }
        }

        /// <summary>
        /// Ativa is a Boolean stored in an int column through DbType. The backing field starts as
        /// true, so a newly constructed operation is active until set otherwise. Assigning the same
        /// value raises nothing.
        /// </summary>
        [Column(DbType = "int")]
        public Boolean Ativa { get => ativa; set { if (this.ativa != value) {this.ativa = value; this.OnPropertyChanged(NomesDePropriedades.Ativa);} } } [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Boolean ativa = true;
    }
}
