/*
 * Maps one row of PermissaoDeAcessoAUnidadeDeNegocio for LINQ to SQL, pairing a user id with a
 * business-unit id. Setters keep a value only when it differs from the current one, then call
 * OnPropertyChanged with the NomesDePropriedades name, so repeated equal assignments stay silent.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;
using DataAccess.Entity;

namespace DataAccess.Entity
{
    [Table(Name = "PermissaoDeAcessoAUnidadeDeNegocio")]
    public class PermissaoDeAcessoAUnidadeDeNegocioEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idUnidadeDeNegocio;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idUsuario;

        #region Base Atributes
        /// <summary>
        /// The database generates this key when the row is inserted and LINQ to SQL writes it back;
        /// until then a new instance holds 0.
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
        /// Optimistic-concurrency version column. Object.Equals on byte arrays compares references,
        /// so assigning a copy with identical bytes still counts as a change.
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
        public int IdUnidadeDeNegocio
        {
            get { return this.idUnidadeDeNegocio; }
            set
            {
                if (this.idUnidadeDeNegocio != value)
                {
                    this.idUnidadeDeNegocio = value;
                    this.OnPropertyChanged(NomesDePropriedades.IdUnidadeDeNegocio);
                }
            }
        }

        /// <summary>
        /// A plain int with no range or existence check; 0 is stored like any other value.
        /// </summary>
        [Column]
        public int IdUsuario
        {
            get { return this.idUsuario; }
            set
            {
                if (this.idUsuario != value)
                {
                    this.idUsuario = value;
                    this.OnPropertyChanged(NomesDePropriedades.IdUsuario);
                }
            }
        }
    }
}
