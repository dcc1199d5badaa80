/*
 * Maps one row of the Anotacao table to an object for LINQ to SQL, with one property per column.
 * Each property keeps its value in a private field, and its setter writes that field and calls
 * SendPropertyChanged with the property's name only when the new value differs from the stored
 * one. Because no Column attribute names a Storage field, LINQ to SQL reads and writes rows
 * through these same setters. Id and TimeStamp override members of BasicEntity and are filled in
 * by the database, not by callers.
 */
using Constants.grid;
using Domain.attribute;
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;
using System.Data.SqlClient;

namespace DataAccess.Entity
{
    [Table(Name = "Anotacao")]
    public class AnotacaoEntity : BasicEntity
    {
        /// <summary>
        /// Backing fields are hidden from the debugger, so an inspected instance shows only the
        /// properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdMotivo;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdVinculo;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdObjeto;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.DateTime _DataDeCriacao;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdUsuario;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Texto;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<System.DateTime> _DataDeAlteracao;
		
		/// <summary>
		/// The database assigns this key on insert, and LINQ to SQL writes the generated value back
		/// through this setter once the insert is submitted. Until then, an unsaved instance holds
		/// 0 unless a value was assigned.
		/// </summary>
		[Column(IsPrimaryKey=true, IsDbGenerated=true)]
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
		/// LINQ to SQL uses this version column for optimistic concurrency. Updates and deletes add
		/// it to their WHERE clause and raise a change conflict if another writer changed the row,
		/// and the new value is read back after each submit.
		/// </summary>
		[Column(IsVersion=true)]
		public override byte[] TimeStamp
		{
			get
			{
				return this._TimeStamp;
			}
			set
			{
				// object.Equals compares array references here, so assigning a different array
				// with the same bytes still counts as a change.
				if ((object.Equals(this._TimeStamp, value) == false))
				{
					this._TimeStamp = value;
					this.SendPropertyChanged("TimeStamp");
				}
			}
		}

        [Column]
        public System.Nullable<int> IdMotivo
        {
            get { return this._IdMotivo; }
            set
            {
                // The nullable comparison is lifted: null to null is no change, null to 5 is a
                // change, and 5 to 5 is none.
                if ((this._IdMotivo != value))
                {
                    this._IdMotivo = value;
                    this.SendPropertyChanged("IdMotivo");
                }
            }
        }
		
		[Column]
		public int IdVinculo
		{
			get
			{
				return this._IdVinculo;
			}
			set
			{
				if ((this._IdVinculo != value))
				{
					this._IdVinculo = value;
					this.SendPropertyChanged("IdVinculo");
				}
			}
		}
		
		[Column]
		public int IdObjeto
		{
			get
			{
				return this._IdObjeto;
			}
			set
			{
				if ((this._IdObjeto != value))
				{
					this._IdObjeto = value;
					this.SendPropertyChanged("IdObjeto");
				}
			}
		}

        [Column]
        public System.DateTime DataDeCriacao
        {
            get
            {
                return this._DataDeCriacao;
            }
            set
            {
                if ((this._DataDeCriacao != value))
                {
                    this._DataDeCriacao = value;
                    this.SendPropertyChanged("DataDeCriacao");
                }
            }
        }
		
		[Column]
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
		
		[Column]
		public string Texto
		{
			get
			{
				return this._Texto;
			}
			set
			{
				// string.Equals is ordinal and case-sensitive, so "abc" to "ABC" calls
				// SendPropertyChanged while null to null does not.
				if ((string.Equals(this._Texto, value) == false))
				{
					this._Texto = value;
					this.SendPropertyChanged("Texto");
				}
			}
		}

        [Column]
        public System.Nullable<System.DateTime> DataDeAlteracao
        {
            get
            {
                return this._DataDeAlteracao;
            }
            set
            {
                if ((this._DataDeAlteracao != value))
                {
                    this._DataDeAlteracao = value;
                    this.SendPropertyChanged("DataDeAlteracao");
                }
            }
        }
    }
}
