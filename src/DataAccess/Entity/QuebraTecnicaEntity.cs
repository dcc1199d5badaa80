/*
 * Maps one row of the QuebraTecnica table for LINQ to SQL, recording a date, a stock-item id, a
 * storage-location id, a lot number, a percentage and a quantity next to the generated key and
 * version stamp. Each setter stores a value and calls SendPropertyChanged only when it differs
 * from the current one. No property is derived from another, so callers set Percentagem and
 * Quantidade separately.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;

using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name="QuebraTecnica")]
    public class QuebraTecnicaEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int __Id;
        /// <summary>
        /// The database generates Id on insert and LINQ to SQL reads it back after submitting.
        /// </summary>
        [Column(IsDbGenerated = true, IsPrimaryKey = true)]
        public override int Id
        {
            get { return __Id;                                                                }
            set { if ((__Id != value)) { this.__Id = value; this.SendPropertyChanged(PropertyNames.Id); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] __TimeStamp;
        /// <summary>
        /// IsVersion makes TimeStamp the optimistic-concurrency check: an update whose stored stamp
        /// no longer matches the row raises a change conflict instead of overwriting it.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return __TimeStamp;                                                                }
            set { if ((object.Equals(__TimeStamp,value) == false)) { this.__TimeStamp = value; this.SendPropertyChanged(PropertyNames.TimeStamp); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime __Data;
        [Column]
        public System.DateTime Data
        {
            get { return __Data;                                                                }
            set { if ((DateTime.Equals(__Data,value) == false)) { this.__Data = value; this.SendPropertyChanged(PropertyNames.Data); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int __IdItemDeEstoque;
        [Column]
        public int IdItemDeEstoque
        {
            get { return __IdItemDeEstoque;                                                                }
            set { if ((__IdItemDeEstoque != value)) { this.__IdItemDeEstoque = value; this.SendPropertyChanged(PropertyNames.IdItemDeEstoque); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int __IdLocalDeArmazenagem;
        [Column]
        public int IdLocalDeArmazenagem
        {
            get { return __IdLocalDeArmazenagem;                                                                }
            set { if ((__IdLocalDeArmazenagem != value)) { this.__IdLocalDeArmazenagem = value; this.SendPropertyChanged(PropertyNames.IdLocalDeArmazenagem); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string __NumeroDoLote;
        [Column]
        public string NumeroDoLote
        {
            get { return __NumeroDoLote;                                                                }
            // Ordinal comparison means a lot number changed only in case, such as "l1" to "L1",
            // still raises a notification.
            set { if ((string.Equals(__NumeroDoLote,value) == false)) { this.__NumeroDoLote = value; this.SendPropertyChanged(PropertyNames.NumeroDoLote); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal __Percentagem;
        [Column]
        public decimal Percentagem
        {
            get { return __Percentagem;                                                                }
            // Nothing links Percentagem to Quantidade here: setting Percentagem to 2 leaves
            // Quantidade unchanged, so any calculation between them is left to the caller.
            set { if ((decimal.Equals(__Percentagem,value) == false)) { this.__Percentagem = value; this.SendPropertyChanged(PropertyNames.Percentagem); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal __Quantidade;
        [Column]
        public decimal Quantidade
        {
            get { return __Quantidade;                                                                }
            // decimal.Equals ignores trailing zeros, so 5.0m and 5.000m compare equal and the
            // second assignment stores nothing.
            set { if ((decimal.Equals(__Quantidade,value) == false)) { this.__Quantidade = value; this.SendPropertyChanged(PropertyNames.Quantidade); } }
        }
    }
}
