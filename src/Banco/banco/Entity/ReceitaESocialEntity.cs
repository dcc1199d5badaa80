/*
 * Maps one row of ReceitaESocial for LINQ to SQL: a code, a description and an optional
 * debit-account id. Each setter stores a new value only when it differs from the current one, then
 * calls OnPropertyChanged with its NomesDePropriedades name.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;
using DataAccess.Entity;

namespace DataAccess.Entity
{
    [Table(Name = "ReceitaESocial")]
    public class ReceitaESocialEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string codigo;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string descricao;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idContaDebito;

        #region Base Atributes
        /// <summary>
        /// The database generates this key on insert and LINQ to SQL reads it back.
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
        /// Version column for optimistic concurrency. The reference comparison treats every new
        /// array as a change.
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

        /// <summary>
        /// The comparison is ordinal and case-sensitive, so changing "A" to "a" raises a
        /// notification.
        /// </summary>
        [Column]
        public String Codigo
        {
            get { return this.codigo; }
            set
            {
                if (string.Equals(this.codigo, value) == false)
                {
                    this.codigo = value;
                    this.OnPropertyChanged(NomesDePropriedades.Codigo);
                }
            }
        }

        [Column]
        public String Descricao
        {
            get { return this.descricao; }
            set
            {
                if (string.Equals(this.descricao, value) == false)
                {
                    this.descricao = value;
                    this.OnPropertyChanged(NomesDePropriedades.Descricao);
                }
            }
        }

        /// <summary>
        /// The value is nullable, and null is stored as is. int.Equals with two arguments resolves
        /// to object.Equals on boxed values. So null to null is no change, null to 5 or 5 to null
        /// is a change, and 5 to 5 is not.
        /// </summary>
        [Column]
        public int? IdContaDebito
        {
            get { return this.idContaDebito; }
            set
            {
                if (int.Equals(this.idContaDebito, value) == false)
                {
                    this.idContaDebito = value;
                    this.OnPropertyChanged(NomesDePropriedades.IdContaDebito);
                }
            }
        }
    }
}
