/*
 * Maps a row of the VencimentoDeContratoDeVendaDeGraos table for LINQ to SQL, with one
 * change-notifying property per column whose setter calls OnPropertyChanged only when the value
 * differs. Besides the key and TimeStamp, it holds IdContratoDeVenda, a Data, an integer
 * Quantidade and a decimal ValorEstimado. BOChanged lets this record copy IdContratoDeVenda from a
 * Domain.Vendas.ContratoDeVendaDeGraosBO.Parcela when that object reports a change to it.
 */
namespace DataAccess.Entity
{
    using Domain.entity;
    using System;
    using System.ComponentModel;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;

    [Table(Name="VencimentoDeContratoDeVendaDeGraos")]
    public class VencimentoDeContratoDeVendaDeGraosEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idContratoDeVenda;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime data;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int quantidade;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valorEstimado;

        /// <summary>
        /// The database assigns the key on insert, so it stays 0 until the object is submitted.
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
                // Arrays are compared by reference, so identical bytes in a new array still
                // notify.
                if (!object.Equals(this.timeStamp, value))
                {
                    this.timeStamp = value;
                    this.OnPropertyChanged(zaldelin.TimeStamp);
                }
            }
        }

        [Column]
        public int IdContratoDeVenda
        {
            get
            {
                return this.idContratoDeVenda;
            }
            set
            {
                if (this.idContratoDeVenda != value)
                {
                    this.idContratoDeVenda = value;
                    this.OnPropertyChanged(zaldelin.IdContratoDeVenda);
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
                if (!this.data.Equals(value))
                {
                    this.data = value;
                    this.OnPropertyChanged(zaldelin.Data);
                }
            }
        }

        [Column]
        public int Quantidade
        {
            get
            {
                return this.quantidade;
            }
            set
            {
                // Quantidade is an int, so it holds whole numbers only, while ValorEstimado below
                // is a decimal column.
                if (this.quantidade != value)
                {
                    this.quantidade = value;
                    this.OnPropertyChanged(zaldelin.Quantidade);
                }
            }
        }

        [Column]
        public decimal ValorEstimado
        {
            get
            {
                return this.valorEstimado;
            }
            set
            {
                if (!this.valorEstimado.Equals(value))
                {
                    this.valorEstimado = value;
                    this.OnPropertyChanged(zaldelin.ValorEstimado);
                }
            }
        }

        /// <summary>
        /// It reacts only to a change named IdContratoDeVenda; any other property name leaves this
        /// record untouched.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IdContratoDeVenda")
            {
                // The as-cast yields null for a sender of any other type, and reading
                // IdContratoDeVenda from null throws NullReferenceException. There is no catch
                // here, so that exception reaches whoever raised the event.
                this.IdContratoDeVenda = (sender as Domain.Vendas.ContratoDeVendaDeGraosBO.Parcela).IdContratoDeVenda;
            }
        }
    }
}
