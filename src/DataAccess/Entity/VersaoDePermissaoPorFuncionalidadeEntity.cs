/*
 * Maps a row of the VersaoDePermissaoPorFuncionalidade table for LINQ to SQL, holding a DataEHora
 * and an optional IdUsuario next to the database-generated key and row version. Each setter stores
 * the value and calls OnPropertyChanged only when it differs from the current one.
 */
namespace DataAccess.Entity
{
    using Domain.entity;
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;

    [Table(Name="VersaoDePermissaoPorFuncionalidade")]
    public class VersaoDePermissaoPorFuncionalidadeEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataEHora;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? idUsuario;

        /// <summary>
        /// This key stays 0 on a new object until the database assigns it on insert.
        /// </summary>
        [Column(IsPrimaryKey=true, IsDbGenerated=true)]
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
                    this.OnPropertyChanged(zaldelin.Id);
                }
            }
        }

        [Column(IsVersion=true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this.timeStamp;
            }
            set
            {
                // Arrays are compared by reference, so an equal-content array still counts as a
                // change.
                if (!object.Equals(this.timeStamp, value))
                {
                    this.timeStamp = value;
                    this.OnPropertyChanged(zaldelin.TimeStamp);
                }
            }
        }

        [Column]
        public DateTime DataEHora
        {
            get
            {
                return this.dataEHora;
            }
            set
            {
                // DateTime equality compares ticks only, so changing just the Kind is treated as
                // no change.
                if (!this.dataEHora.Equals(value))
                {
                    this.dataEHora = value;
                    this.OnPropertyChanged(zaldelin.DataEHora);
                }
            }
        }

        [Column]
        public int? IdUsuario
        {
            get
            {
                return this.idUsuario;
            }
            set
            {
                // IdUsuario accepts null; null to null does not notify, while null to a number
                // does.
                if (!this.idUsuario.Equals(value))
                {
                    this.idUsuario = value;
                    this.OnPropertyChanged(zaldelin.IdUsuario);
                }
            }
        }
    }
}
