/*
 * Maps one row of the ItemDePedidoDeVenda table to an object for LINQ to SQL, and each mapped
 * property is backed by a private field. Every setter stores the new value and calls
 * NotifyPropertyChanging, inherited from BasicEntity, only when the value differs from the current
 * one, so assigning an equal value sends nothing. BOChanged can be attached to another object's
 * PropertyChanged event so that this entity copies that object's IdPedido whenever it changes.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.SqlClient;
using System.Diagnostics;
using System.ComponentModel;
using Domain.entity;
using Domain.helper;
using Constants;

namespace DataAccess.Entity
{
    [Table(Name = "ItemDePedidoDeVenda")]
    public class ItemDePedidoDeVendaEntity : BasicEntity
    {
        #region atributos da tabela

        /// <summary>
        /// IsDbGenerated means the database assigns Id on insert, and LINQ to SQL reads the
        /// generated key back after SubmitChanges, so a value set beforehand is not what ends up
        /// stored.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public override int Id
        {
            get { return this.id; }
            set
            {
                // The notification comes after the field is updated and only on a real change, so
                // redundant assignments produce no notification at all.
                if (this.id != value)
                {
                    this.id = value;
                    this.NotifyPropertyChanging(PropertyNames.Id);
                }
            }
        }

        /// <summary>
        /// IsVersion makes LINQ to SQL check this value on update and delete for optimistic
        /// concurrency, and refresh it after each write.
        /// </summary>
        [Column(IsVersion = true)]
        public override byte[] TimeStamp
        {
            get { return this.timeStamp; }
            set
            {
                // Arrays are compared by reference here, so a new array holding the same bytes
                // still counts as a change and sends a notification.
                if (this.timeStamp != value)
                {
                    this.timeStamp = value;
                    this.NotifyPropertyChanging(PropertyNames.TimeStamp);
                }
            }
        }

        [Column]
        public int IdPedido
        {
            get { return this.idPedido; }
            set
            {
                if (this.idPedido != value)
                {
                    this.idPedido = value;
                    this.NotifyPropertyChanging(PropertyNames.IdPedido);
                }
            }
        }

        [Column]
        public int IdItemDeEstoque
        {
            get { return this.idItemDeEstoque; }
            set
            {
                if (this.idItemDeEstoque != value)
                {
                    this.idItemDeEstoque = value;
                    this.NotifyPropertyChanging(PropertyNames.IdItemDeEstoque);
                }
            }
        }

        /// <summary>
        /// Nullable, so the item may have no storage location; the != check treats null to null as
        /// unchanged and null to a number as a change.
        /// </summary>
        [Column]
        public Nullable<int> IdLocalDeArmazenagem
        {
            get { return this.idLocalDeArmazenagem; }
            set
            {
                if (this.idLocalDeArmazenagem != value)
                {
                    this.idLocalDeArmazenagem = value;
                    this.NotifyPropertyChanging(PropertyNames.IdLocalDeArmazenagem);
                }
            }
        }

        [Column]
        public Nullable<int> IdLavoura
        {
            get { return this.idLavoura; }
            set
            {
                if (this.idLavoura != value)
                {
                    this.idLavoura = value;
                    this.NotifyPropertyChanging(PropertyNames.IdLavoura);
                }
            }
        }

        [Column]
        public decimal PrecoUnitario
        {
            get { return this.precoUnitario; }
            set
            {
                // Decimal equality ignores trailing zeros, so setting 10.00 while the field holds
                // 10.0 is not a change and sends no notification.
                if (this.precoUnitario != value)
                {
                    this.precoUnitario = value;
                    this.NotifyPropertyChanging(PropertyNames.PrecoUnitario);
                }
            }
        }

        [Column]
        public decimal Quantidade
        {
            get { return this.quantidade; }
            set
            {
                if (this.quantidade != value)
                {
                    this.quantidade = value;
                    this.NotifyPropertyChanging(PropertyNames.Quantidade);
                }
            }
        }

        [Column]
        public decimal Valor
        {
            get { return this.valor; }
            set
            {
                if (this.valor != value)
                {
                    this.valor = value;
                    this.NotifyPropertyChanging(PropertyNames.Valor);
                }
            }
        }
        #endregion

        /// <summary>
        /// Backing fields are hidden from debugger views, so inspecting an entity shows only the
        /// mapped properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] timeStamp;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idPedido;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int idItemDeEstoque;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<int> idLocalDeArmazenagem;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Nullable<int> idLavoura;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal precoUnitario;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal quantidade;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal valor;

        /// <summary>
        /// Has the PropertyChangedEventHandler signature, so it can be subscribed to another
        /// object's PropertyChanged event. When the sender reports that IdPedido changed, the
        /// handler reads that property from the sender by reflection and copies it through the
        /// setter, which notifies only if the value differs. All other property names are ignored.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IdPedido":
                    try
                    {
                        // If the sender has no IdPedido property, or its value is null or not a
                        // boxed int, an exception is thrown and swallowed by the empty catch, and
                        // IdPedido keeps its previous value.
                        this.IdPedido = (int)sender.GetType().GetProperty("IdPedido").GetValue(sender, null);
                    }
                    catch (Exception)
                    {
                    }

                    break;
            }
        }
    }
}
