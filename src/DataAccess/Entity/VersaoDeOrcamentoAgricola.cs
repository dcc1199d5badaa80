/*
 * Maps one row of the VersaoDeOrcamentoAgricola table for LINQ to SQL, holding an IdAnoAgricola
 * foreign key and a Safra string beside the generated Id and the row-version TimeStamp. Each
 * setter updates its field and calls SendPropertyChanged only when the value actually changes.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;

using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name="VersaoDeOrcamentoAgricola")]
    public class VersaoDeOrcamentoAgricolaEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int __Id;
        [Column(IsDbGenerated = true, IsPrimaryKey = true)]
        public override int Id
        {
            get { return __Id;                                                                }
            set { if ((__Id != value)) { this.__Id = value; this.SendPropertyChanged(PropertyNames.Id); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] __TimeStamp;
        /// <summary>
        /// TimeStamp is the version column, so concurrent edits to the same row surface as change
        /// conflicts on submit.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return __TimeStamp;                                                                }
            set { if ((object.Equals(__TimeStamp,value) == false)) { this.__TimeStamp = value; this.SendPropertyChanged(PropertyNames.TimeStamp); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int __IdAnoAgricola;
        [Column]
        public int IdAnoAgricola
        {
            get { return __IdAnoAgricola;                                                                }
            set { if ((__IdAnoAgricola != value)) { this.__IdAnoAgricola = value; this.SendPropertyChanged(PropertyNames.IdAnoAgricola); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string __Safra;
        [Column]
        public string Safra
        {
            get { return __Safra;                                                                }
            // Safra is compared ordinally and may be null; assigning the same text again raises
            // nothing.
            set { if ((string.Equals(__Safra,value) == false)) { this.__Safra = value; this.SendPropertyChanged(PropertyNames.Safra); } }
        }
    }
}
