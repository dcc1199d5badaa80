/*
 * Maps one row of the TransferenciaDeEstoque table: DataReferencia, origin and destination
 * location ids, IdItemDeEstoque, a lot number, a decimal Quantidade and NumeroDocumento, plus the
 * generated key and version stamp. Each setter compares the incoming value with its field using
 * equality suited to its type. Only on a difference does it store the value and call
 * SendPropertyChanged with the property's name constant. Origin and destination are independent
 * columns, and nothing here stops them being equal or checks the sign of the quantity.
 */
namespace DataAccess.Entity
{
    using Domain.entity;
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;

    [Table(Name="TransferenciaDeEstoque")]
    public class TransferenciaDeEstoqueEntity : BasicEntity
    {
        /// <summary>
        /// These backing fields are hidden from debugger views. The setters compare each incoming
        /// value against them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime dataReferencia;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idLocalDeOrigem;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idLocalDeDestino;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idItemDeEstoque;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string numeroDoLote;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal quantidade;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string numeroDocumento;

        /// <summary>
        /// The database generates this key on insert and LINQ to SQL copies it back, so a new
        /// transfer holds 0 until submitted.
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
        /// This is the row version for concurrency checks. Reference comparison means a new array
        /// with the same bytes still notifies.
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
        public DateTime DataReferencia
        {
            get
            {
                return this.dataReferencia;
            }
            set
            {
                // Only ticks are compared, not Kind. The same instant given with another Kind is
                // ignored and the stored Kind stays.
                if (!DateTime.Equals(this.dataReferencia, value))
                {
                    this.dataReferencia = value;
                    this.SendPropertyChanged(PropertyNames.DataReferencia);
                }
            }
        }

        [Column]
        public int IdLocalDeOrigem
        {
            get
            {
                return this.idLocalDeOrigem;
            }
            set
            {
                if (this.idLocalDeOrigem != value)
                {
                    this.idLocalDeOrigem = value;
                    this.SendPropertyChanged(PropertyNames.IdLocalDeOrigem);
                }
            }
        }

        [Column]
        public int IdLocalDeDestino
        {
            get
            {
                return this.idLocalDeDestino;
            }
            set
            {
                if (this.idLocalDeDestino != value)
                {
                    this.idLocalDeDestino = value;
                    this.SendPropertyChanged(PropertyNames.IdLocalDeDestino);
                }
            }
        }

        [Column]
        public int IdItemDeEstoque
        {
            get
            {
                return this.idItemDeEstoque;
            }
            set
            {
                if (this.idItemDeEstoque != value)
                {
                    this.idItemDeEstoque = value;
                    this.SendPropertyChanged(PropertyNames.IdItemDeEstoque);
                }
            }
        }

        [Column]
        public string NumeroDoLote
        {
            get
            {
                return this.numeroDoLote;
            }
            set
            {
                // Lot numbers compare ordinally and case-sensitively. "l1" and "L1" differ, and
                // null and an empty string differ, so switching between them notifies.
                if (string.Equals(this.numeroDoLote, value, StringComparison.Ordinal))
                    return;
                {
                    this.numeroDoLote = value;
                    this.SendPropertyChanged(PropertyNames.NumeroDoLote);
                }
            }
        }

        [Column]
        public decimal Quantidade
        {
            get
            {
                return this.quantidade;
            }
            set
            {
                // Compared by decimal value: 3 and 3.000 are equal, so nothing is notified and the
                // field keeps the earlier scale. Zero and negative quantities are accepted as
                // given.
                if (!decimal.Equals(this.quantidade, value))
                {
                    this.quantidade = value;
                    this.SendPropertyChanged(PropertyNames.Quantidade);
                }
            }
        }

        [Column]
        public string NumeroDocumento
        {
            get
            {
                return this.numeroDocumento;
            }
            set
            {
                // Uses the same exact ordinal rule as NumeroDoLote, with no trimming, so a
                // trailing space makes a different document number.
                if (string.Equals(this.numeroDocumento, value, StringComparison.Ordinal))
                    return;
                {
                    this.numeroDocumento = value;
                    this.SendPropertyChanged(PropertyNames.NumeroDocumento);
                }
            }
        }
    }
}
