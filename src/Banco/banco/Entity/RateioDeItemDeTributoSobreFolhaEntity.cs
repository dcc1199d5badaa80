/*
 * Maps one row of RateioDeItemDeTributoSobreFolha for LINQ to SQL: an amount tied to a cost center
 * and to one ItemDeTributoSobreFolha row. Setters store a value only when it differs from the
 * current one, then call OnPropertyChanged with the NomesDePropriedades name. BOChanged copies
 * IdItemDeTributoSobreFolha from another object whose change notifications are routed to it.
 */
using System;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;
using DataAccess.Entity;

namespace DataAccess.Entity
{
    [Table(Name = "RateioDeItemDeTributoSobreFolha")]
    public class RateioDeItemDeTributoSobreFolhaEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idItemDeTributoSobreFolha;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idCentroDeCustos;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valor;

        #region Base Atributes
        /// <summary>
        /// Database-generated key that LINQ to SQL reads back after insert.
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
        /// Version column for concurrency checks. It is compared by reference, so a new array with
        /// equal content still raises the notification.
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
        public int IdItemDeTributoSobreFolha
        {
            get { return this.idItemDeTributoSobreFolha; }
            set
            {
                if (this.idItemDeTributoSobreFolha != value)
                {
                    this.idItemDeTributoSobreFolha = value;
                    this.OnPropertyChanged(NomesDePropriedades.IdItemDeTributoSobreFolha);
                }
            }
        }

        [Column]
        public int IdCentroDeCustos
        {
            get { return this.idCentroDeCustos; }
            set
            {
                if (this.idCentroDeCustos != value)
                {
                    this.idCentroDeCustos = value;
                    this.OnPropertyChanged(NomesDePropriedades.IdCentroDeCustos);
                }
            }
        }

        /// <summary>
        /// decimal.Equals ignores scale, so setting 10.0 when 10.00 is held raises nothing.
        /// </summary>
        [Column]
        public Decimal Valor
        {
            get { return this.valor; }
            set
            {
                if (decimal.Equals(this.valor, value) == false)
                {
                    this.valor = value;
                    this.OnPropertyChanged(NomesDePropriedades.Valor);
                }
            }
        }

        /// <summary>
        /// Only the property name IdItemDeTributoSobreFolha is handled. The sender's property of
        /// that name is read by reflection and unboxed to int; for example, a sender with
        /// IdItemDeTributoSobreFolha = 15 sets this row's value to 15 and, if the value was
        /// different, triggers this row's own notification. A sender that lacks the property, or
        /// holds a null or non-int value, throws inside the try; the exception is discarded and the
        /// value is unchanged.
        /// </summary>
        public void BOChanged(Object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IdItemDeTributoSobreFolha": 
                    try
                    {
                        IdItemDeTributoSobreFolha =
                            (int)sender.GetType().GetProperty(e.PropertyName).GetValue(sender, null);
                    }
                    catch
                    {
                        // ignored
                    };
                    break;
            }
        }
    }
}
