/*
 * Represents one row of the ItemDeNotaFiscalDeServicos table for LINQ to SQL: a line with
 * quantity, unit, unit value and value. It is tied to IdNota and optionally to the nullable
 * IdServico and IdContrato. Setters store the value and call the inherited SendPropertyChanged
 * only when it differs. NotaChanged lets the item follow another object's Id: once subscribed to
 * that object's property changes, it copies the new Id into IdNota.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;
using Domain.repository;
using System.Reflection;

namespace DataAccess.Entity
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name="ItemDeNotaFiscalDeServicos")]
    public class ItemDeNotaFiscalDeServicosEntity : BasicEntity
    {

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _Id;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _IdNota;

        /// <summary>
        /// IdServico and IdContrato are Nullable&lt;int&gt;, so a null is kept and mapped as a
        /// database NULL rather than as 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdServico;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Descricao;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _Quantidade;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _UnidadeDeMedida;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _ValorUnitario;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _Valor;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _IdContrato;

        /// <summary>
        /// This key is generated by the database: LINQ to SQL omits it from inserts and loads the
        /// new value back afterwards.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                if ((this._Id != value))
                {
                    this._Id = value;
                    this.SendPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// This is the version column checked for optimistic concurrency. Object.Equals compares
        /// array references, so a new array with the same bytes still notifies.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
        public override byte[] TimeStamp
        {
            get
            {
                return this._TimeStamp;
            }
            set
            {
                if ((Object.Equals(this._TimeStamp, value) == false))
                {
                    this._TimeStamp = value;
                    this.SendPropertyChanged("TimeStamp");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdNota
        {
            get
            {
                return this._IdNota;
            }
            set
            {
                if ((this._IdNota != value))
                {
                    this._IdNota = value;
                    this.SendPropertyChanged("IdNota");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdServico
        {
            get
            {
                return this._IdServico;
            }
            set
            {
                // This is a lifted comparison of Nullable<int>. Null against null is equal and
                // stays silent, null against 5 (or 5 against null) counts as a change, and 5
                // against 5 does not.
                if ((this._IdServico != value))
                {
                    this._IdServico = value;
                    this.SendPropertyChanged("IdServico");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Descricao
        {
            get
            {
                return this._Descricao;
            }
            set
            {
                if ((string.Equals(this._Descricao, value) == false))
                {
                    this._Descricao = value;
                    this.SendPropertyChanged("Descricao");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal Quantidade
        {
            get
            {
                return this._Quantidade;
            }
            set
            {
                // Decimal comparison ignores scale, so replacing 2.0m with 2.00m is no change and
                // keeps the old representation.
                if ((this._Quantidade != value))
                {
                    this._Quantidade = value;
                    this.SendPropertyChanged("Quantidade");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string UnidadeDeMedida
        {
            get
            {
                return this._UnidadeDeMedida;
            }
            set
            {
                if ((string.Equals(this._UnidadeDeMedida, value) == false))
                {
                    this._UnidadeDeMedida = value;
                    this.SendPropertyChanged("UnidadeDeMedida");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal ValorUnitario
        {
            get
            {
                return this._ValorUnitario;
            }
            set
            {
                if ((this._ValorUnitario != value))
                {
                    this._ValorUnitario = value;
                    this.SendPropertyChanged("ValorUnitario");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal Valor
        {
            get
            {
                return this._Valor;
            }
            set
            {
                // Valor is independent of Quantidade and ValorUnitario. With Quantidade 3 and
                // ValorUnitario 10, Valor stays whatever was last assigned until someone sets it
                // to 30.
                if ((this._Valor != value))
                {
                    this._Valor = value;
                    this.SendPropertyChanged("Valor");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdContrato
        {
            get
            {
                return this._IdContrato;
            }
            set
            {
                // This uses the same lifted Nullable<int> comparison as IdServico, so clearing
                // IdContrato to null notifies.
                if ((this._IdContrato != value))
                {
                    this._IdContrato = value;
                    this.SendPropertyChanged("IdContrato");
                }
            }
        }

        #region Controle de notificações
        /// <summary>
        /// This method fits PropertyChangedEventHandler, so it can be attached to another object's
        /// PropertyChanged event. Only an "Id" change is acted on; any other property name is
        /// ignored.
        /// </summary>
        public void NotaChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Id":
                // This reads the sender's current Id through reflection and assigns it via the
                // IdNota setter. An Id changing to 7 sets IdNota to 7 and notifies unless it
                // already was 7. The sender must expose a public int Id: without one, GetProperty
                // yields null and a NullReferenceException follows, and an Id of another type
                // fails the unboxing cast.
                IdNota = (int) sender.GetType().GetProperty("Id").GetValue(sender,null);
                break;
            }
        }
        #endregion
    }
}
