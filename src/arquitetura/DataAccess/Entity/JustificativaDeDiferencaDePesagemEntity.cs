/*
 * Represents one row of the JustificativaDeDiferencaDePesagem table for LINQ to SQL. For IdPesagem
 * and IdUsuario it records a Data, justified entry and exit weights and a Texto, plus a generated
 * key and a version stamp. Each setter stores the value and calls the inherited
 * SendPropertyChanged only on an actual change. Nothing here relates the two weights to each other
 * or checks the Data.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;
using Domain.repository;

namespace DataAccess.Entity
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name="JustificativaDeDiferencaDePesagem")]
    public class JustificativaDeDiferencaDePesagemEntity : BasicEntity
    {

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _Id;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] _TimeStamp;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _IdPesagem;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _IdUsuario;

        /// <summary>
        /// _Data is a non-nullable DateTime, so a new object holds default(DateTime) until
        /// assigned, and the mapped column cannot carry NULL through this property.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime _Data;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _PesoJustificadoEntrada;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private decimal _PesoJustificadoSaida;

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _Texto;

        /// <summary>
        /// This key is generated by the database: LINQ to SQL leaves it out of inserts and reads
        /// the generated value back.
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
        /// This is the row-version column for optimistic concurrency. Object.Equals compares
        /// references, so any new array instance counts as a change.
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
        public int IdPesagem
        {
            get
            {
                return this._IdPesagem;
            }
            set
            {
                // IdPesagem and IdUsuario accept any int, including 0; no reference is checked
                // here.
                if ((this._IdPesagem != value))
                {
                    this._IdPesagem = value;
                    this.SendPropertyChanged("IdPesagem");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public int IdUsuario
        {
            get
            {
                return this._IdUsuario;
            }
            set
            {
                if ((this._IdUsuario != value))
                {
                    this._IdUsuario = value;
                    this.SendPropertyChanged("IdUsuario");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public System.DateTime Data
        {
            get
            {
                return this._Data;
            }
            set
            {
                // DateTime equality compares only ticks and ignores Kind. Assigning a value with
                // the same tick count but a different Kind is therefore no change, and the old
                // Kind is kept.
                if ((this._Data != value))
                {
                    this._Data = value;
                    this.SendPropertyChanged("Data");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal PesoJustificadoEntrada
        {
            get
            {
                return this._PesoJustificadoEntrada;
            }
            set
            {
                // Decimal equality ignores scale, so 12.5m to 12.50m raises nothing. Any sign is
                // accepted, including negative weights.
                if ((this._PesoJustificadoEntrada != value))
                {
                    this._PesoJustificadoEntrada = value;
                    this.SendPropertyChanged("PesoJustificadoEntrada");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public decimal PesoJustificadoSaida
        {
            get
            {
                return this._PesoJustificadoSaida;
            }
            set
            {
                // This weight is set independently of PesoJustificadoEntrada; no total or
                // difference between them is kept here.
                if ((this._PesoJustificadoSaida != value))
                {
                    this._PesoJustificadoSaida = value;
                    this.SendPropertyChanged("PesoJustificadoSaida");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute()]
        public string Texto
        {
            get
            {
                return this._Texto;
            }
            set
            {
                // The comparison is ordinal and case-sensitive. Null and "" are different values,
                // so swapping one for the other notifies.
                if ((string.Equals(this._Texto, value) == false))
                {
                    this._Texto = value;
                    this.SendPropertyChanged("Texto");
                }
            }
        }
    }
}
