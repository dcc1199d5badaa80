/*
 * Maps the Cheque table with LINQ to SQL. Id and TimeStamp defer to BasicEntity, while the other
 * columns keep private fields and call SendPropertyChanged only on a real change. DataDeEmissao
 * and Valor are nullable here, so a row can hold neither date nor amount. BOChanged has the shape
 * of a PropertyChangedEventHandler: attached to another object's PropertyChanged event, it copies
 * that object's IdSequencia into this entity. The IdSequencia setter then sends this entity's own
 * notification if the number differs.
 */
using System;
using System.Diagnostics;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Reflection;
using System.ComponentModel;
using Domain.entity;
using Domain.interfaceSQL;
using DataAccess.dao;

namespace DataAccess.Entity
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name="Cheque")]
    public class ChequeEntity : global::Domain.entity.BasicEntity
    {
        /// <summary>
        /// The key is produced by the database on insert; the setter forwards to BasicEntity
        /// without notification.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
        public override int Id
        {
            get
            {
                return base.Id;
            }
            set { base.Id = value; }
        }
        
        /// <summary>
        /// Version column used by LINQ to SQL to detect concurrent changes when updating or
        /// deleting.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
        public override byte[] TimeStamp
        {
            get
            {
                return base.TimeStamp;
            }
            set { base.TimeStamp = value; }
        }

        /// <summary>
        /// Target of BOChanged; because that handler assigns through this setter rather than the
        /// field, change notification stays in the path.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdSequencia
        { 
            get
            {
                return this._idSequencia;
            }
            set
            {
                if ((this._idSequencia != value))
                {
                    this._idSequencia = value;
                    this.SendPropertyChanged(PropertyNames.IdSequencia);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int Numero
        { 
            get
            {
                return this._numero;
            }
            set
            {
                if ((this._numero != value))
                {
                    this._numero = value;
                    this.SendPropertyChanged(PropertyNames.Numero);
                }
            }
        }

        /// <summary>
        /// Situacao is a free string; the setter compares text content, so reassigning equal text
        /// does not notify.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Situacao
        { 
            get
            {
                return this._situacao;
            }
            set
            {
                if ((this._situacao != value))
                {
                    this._situacao = value;
                    this.SendPropertyChanged(PropertyNames.Situacao);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<int> IdClienteFornecedor
        { 
            get
            {
                return this._idClienteFornecedor;
            }
            set
            {
                if ((this._idClienteFornecedor != value))
                {
                    this._idClienteFornecedor = value;
                    this.SendPropertyChanged(PropertyNames.IdClienteFornecedor);
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string NomeDoFavorecido
        { 
            get
            {
                return this._nomeDoFavorecido;
            }
            set
            {
                if ((this._nomeDoFavorecido != value))
                {
                    this._nomeDoFavorecido = value;
                    this.SendPropertyChanged(PropertyNames.NomeDoFavorecido);
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<System.DateTime> DataDeEmissao
        { 
            get
            {
                return this._dataDeEmissao;
            }
            set
            {
                if ((this._dataDeEmissao != value))
                {
                    this._dataDeEmissao = value;
                    this.SendPropertyChanged(PropertyNames.DataDeEmissao);
                }
            }
        }
        
        /// <summary>
        /// Nullable decimal, so HasValue is false until set; moving from null to 0 counts as a
        /// change and notifies.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.Nullable<decimal> Valor
        { 
            get
            {
                return this._valor;
            }
            set
            {
                if ((this._valor != value))
                {
                    this._valor = value;
                    this.SendPropertyChanged(PropertyNames.Valor);
                }
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _idSequencia;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _numero;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _situacao;
 
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _idClienteFornecedor;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _nomeDoFavorecido;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<System.DateTime> _dataDeEmissao;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<decimal> _valor;

        /// <summary>
        /// Handles change events raised by another object; only events named "IdSequencia" are
        /// acted on, and any exception is discarded so no failure reaches the code that raised the
        /// event.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Ordinal, case-sensitive check, so any other property name, including
                // "idSequencia", returns without reading the sender.
                if (e.PropertyName != "IdSequencia") return;

                // Reads the sender's public IdSequencia property by reflection, so the sender
                // needs no type in common with this class. Example: a sender whose IdSequencia is
                // 12 sets this IdSequencia to 12, with a notification unless it already was 12. A
                // missing property, a value that is not an int or a null sender throws here, lands
                // in the catch and leaves IdSequencia as it was.
                IdSequencia = (int)sender.GetType().GetProperty("IdSequencia").GetValue(sender, null);
            }
            catch (Exception)
            {

            }
        }
    }
}
