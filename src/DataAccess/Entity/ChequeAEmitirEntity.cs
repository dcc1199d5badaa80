/*
 * Maps the ChequeAEmitir table with LINQ to SQL, exposing IdContaCorrente, Data, the optional
 * IdClienteFornecedor, NomeDoFavorecido and Valor as columns of the same names. Id and TimeStamp
 * defer to the BasicEntity storage. Every other property keeps a private field and calls
 * SendPropertyChanged only when its setter receives a value different from the stored one.
 */
using System;
using System.Diagnostics;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Domain.entity;
using Domain.interfaceSQL;
using DataAccess.dao;

namespace DataAccess.Entity
{
    /// <summary>
    /// The Name argument ties the class to the ChequeAEmitir table, so queries and updates on this
    /// type read and write that table.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="ChequeAEmitir")]
    public class ChequeAEmitirEntity : global::Domain.entity.BasicEntity
    {
        
        /// <summary>
        /// The database fills the key on insert, and this setter writes straight to the base
        /// property without a change notification.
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
        /// IsVersion lets LINQ to SQL use this value for optimistic concurrency checks when
        /// updating or deleting the row.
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

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdContaCorrente
        { 
            get
            {
                return this._idContaCorrente;
            }
            set
            {
                if ((this._idContaCorrente != value))
                {
                    this._idContaCorrente = value;
                    this.SendPropertyChanged(PropertyNames.IdContaCorrente);
                }
            }
        }

        /// <summary>
        /// A non-nullable DateTime, so a newly constructed entity holds DateTime.MinValue until
        /// Data is assigned.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.DateTime Data
        { 
            get
            {
                return this._data;
            }
            set
            {
                if ((this._data != value))
                {
                    this._data = value;
                    this.SendPropertyChanged(PropertyNames.Data);
                }
            }
        }

        /// <summary>
        /// Nullable, unlike IdContaCorrente: null and a number compare unequal, so switching
        /// between them notifies, while null over null does not.
        /// </summary>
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
    
        /// <summary>
        /// Non-nullable decimal, so a fresh entity holds 0; comparison is by numeric value, so 1.0
        /// and 1.00 count as equal and do not notify.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal Valor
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
        private int _idContaCorrente;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime _data;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Nullable<int> _idClienteFornecedor;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _nomeDoFavorecido;
        
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _valor;

        /// <summary>
        /// Leaves every field at its type default: 0 for IdContaCorrente and Valor,
        /// DateTime.MinValue for Data, and null for IdClienteFornecedor and NomeDoFavorecido.
        /// </summary>
        public ChequeAEmitirEntity()
        {

        }
    }
}
