/*
 * Maps one row of the ArquivoDeRetornoDeCobranca table as a LINQ to SQL entity. Each column has a
 * debugger-hidden backing field, and its setter stores the value and calls SendPropertyChanged
 * only when the value differs. The database generates Id, and TimeStamp is the version column that
 * LINQ to SQL checks on update and delete. The other columns are plain values that callers set,
 * and none of them is checked or derived from another here.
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
    [Table(Name = "ArquivoDeRetornoDeCobranca")]
    public class ArquivoDeRetornoDeCobrancaEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdContaCorrente;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _Sequencia;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Nome;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.DateTime _DataDaGravacao;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.DateTime _DataDaImportacao;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdUsuario;
		
		/// <summary>
		/// The database assigns this key on insert, and LINQ to SQL sends no value for it then.
		/// After the submit, the generated key comes back through this setter.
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
		
		[Column(IsVersion=true)]
		public override byte[] TimeStamp
		{
			get
			{
				return this._TimeStamp;
			}
			set
			{
				// This check compares array references. A different array holding the same bytes
				// still passes it and calls SendPropertyChanged.
				if ((object.Equals(this._TimeStamp, value) == false))
				{
					this._TimeStamp = value;
					this.SendPropertyChanged("TimeStamp");
				}
			}
		}
		
		[Column]
		public int IdContaCorrente
		{
			get
			{
				return this._IdContaCorrente;
			}
			set
			{
				if ((this._IdContaCorrente != value))
				{
					this._IdContaCorrente = value;
					this.SendPropertyChanged("IdContaCorrente");
				}
			}
		}
		
		[Column]
		public int Sequencia
		{
			get
			{
				return this._Sequencia;
			}
			set
			{
				if ((this._Sequencia != value))
				{
					this._Sequencia = value;
					this.SendPropertyChanged("Sequencia");
				}
			}
		}
		
		[Column]
		public string Nome
		{
			get
			{
				return this._Nome;
			}
			set
			{
				if ((string.Equals(this._Nome, value) == false))
				{
					this._Nome = value;
					this.SendPropertyChanged("Nome");
				}
			}
		}
		
		[Column]
		public System.DateTime DataDaGravacao
		{
			get
			{
				return this._DataDaGravacao;
			}
			set
			{
				// DateTime equality compares ticks only. Two values that differ only in Kind count
				// as equal and do not call SendPropertyChanged.
				if ((this._DataDaGravacao != value))
				{
					this._DataDaGravacao = value;
					this.SendPropertyChanged("DataDaGravacao");
				}
			}
		}
		
		[Column]
		public System.DateTime DataDaImportacao
		{
			get
			{
				return this._DataDaImportacao;
			}
			set
			{
				if ((this._DataDaImportacao != value))
				{
					this._DataDaImportacao = value;
					this.SendPropertyChanged("DataDaImportacao");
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
    }
}
