/*
 * Maps a row of the ValorDeMoeda table for LINQ to SQL, holding an IdMoeda, a ValorCompra, a
 * ValorVenda and a DateTime Data next to the key and row version. Each value is exposed through a
 * property whose setter calls OnPropertyChanged only on a real change. No column here is nullable,
 * so an unset object carries 0 and DateTime.MinValue.
 */
namespace DataAccess.Entity
{
    using Domain.entity;
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;

    [Table(Name="ValorDeMoeda")]
    public class ValorDeMoedaEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idMoeda;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorCompra;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorVenda;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime data;

        /// <summary>
        /// The database fills this key on insert, so it reads 0 until the object is submitted.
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
                // Arrays are compared by reference, so an equal-content array from a refresh still
                // notifies.
                if (!object.Equals(this.timeStamp, value))
                {
                    this.timeStamp = value;
                    this.OnPropertyChanged(zaldelin.TimeStamp);
                }
            }
        }

        [Column]
        public int IdMoeda
        {
            get
            {
                return this.idMoeda;
            }
            set
            {
                if (this.idMoeda != value)
                {
                    this.idMoeda = value;
                    this.OnPropertyChanged(zaldelin.IdMoeda);
                }
            }
        }

        [Column]
        public decimal ValorCompra
        {
            get
            {
                return this.valorCompra;
            }
            set
            {
                // ValorCompra and ValorVenda use decimal equality, which ignores trailing zeros:
                // 5.2 to 5.20 is not a change.
                if (!this.valorCompra.Equals(value))
                {
                    this.valorCompra = value;
                    this.OnPropertyChanged(zaldelin.ValorCompra);
                }
            }
        }

        [Column]
        public decimal ValorVenda
        {
            get
            {
                return this.valorVenda;
            }
            set
            {
                if (!this.valorVenda.Equals(value))
                {
                    this.valorVenda = value;
                    this.OnPropertyChanged(zaldelin.ValorVenda);
                }
            }
        }

        [Column]
        public DateTime Data
        {
            get
            {
                return this.data;
            }
            set
            {
                // DateTime equality compares ticks and ignores Kind, so assigning the same ticks
                // with a different Kind does not notify or replace the stored value.
                if (!this.data.Equals(value))
                {
                    this.data = value;
                    this.OnPropertyChanged(zaldelin.Data);
                }
            }
        }
    }
}
