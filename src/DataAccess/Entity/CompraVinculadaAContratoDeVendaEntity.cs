/*
 * Maps one row of the CompraVinculadaAContratoDeVenda table for LINQ to SQL, holding a contract
 * id, an order-item id and a quantity beside the database-generated key and the row-version stamp.
 * Each setter stores the value and calls SendPropertyChanged only when it differs from the stored
 * one, so reassigning an equal value raises nothing. BOChanged is an event handler that keeps
 * IdContrato in step with a domain CompraVinculada object when that object reports a change to its
 * own IdContrato.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;

using Domain.entity;

namespace DataAccess.Entity
{
    [Table(Name="CompraVinculadaAContratoDeVenda")]
    public class CompraVinculadaAContratoDeVendaEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int __Id;
        /// <summary>
        /// The database assigns Id on insert, and LINQ to SQL reads the generated value back after
        /// submitting, replacing whatever was set here on a new row.
        /// </summary>
        [Column(IsDbGenerated = true, IsPrimaryKey = true)]
        public override int Id
        {
            get { return __Id;                                                                }
            set { if ((__Id != value)) { this.__Id = value; this.SendPropertyChanged(PropertyNames.Id); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] __TimeStamp;
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return __TimeStamp;                                                                }
            set { if ((object.Equals(__TimeStamp,value) == false)) { this.__TimeStamp = value; this.SendPropertyChanged(PropertyNames.TimeStamp); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int __IdContrato;
        [Column]
        public int IdContrato
        {
            get { return __IdContrato;                                                                }
            set { if ((__IdContrato != value)) { this.__IdContrato = value; this.SendPropertyChanged(PropertyNames.IdContrato); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int __IdItemDeOrdem;
        [Column]
        public int IdItemDeOrdem
        {
            get { return __IdItemDeOrdem;                                                                }
            set { if ((__IdItemDeOrdem != value)) { this.__IdItemDeOrdem = value; this.SendPropertyChanged(PropertyNames.IdItemDeOrdem); } }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal __Quantidade;
        [Column]
        public decimal Quantidade
        {
            get { return __Quantidade;                                                                }
            set { if ((decimal.Equals(__Quantidade,value) == false)) { this.__Quantidade = value; this.SendPropertyChanged(PropertyNames.Quantidade); } }
        }

        /// <summary>
        /// Only the "IdContrato" property name is acted on; any other change is ignored. The sender
        /// must be a CompraVinculada, because the result of the as-cast is used without a null
        /// check.
        /// </summary>
        public void BOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IdContrato")
                IdContrato = (sender as Domain.Vendas.ContratoDeVendaDeGraosBO.CompraVinculada).IdContrato;
        }
    }
}
