/*
 * Maps one row of the AssociacaoDeTag table as a LINQ to SQL entity. Each row holds an IdTag, the
 * text columns Tela and Rotulo, and an Obrigatorio flag. Every setter stores its value in a
 * debugger-hidden field and calls SendPropertyChanged only when the value differs. The database
 * generates Id, and TimeStamp is the version column that LINQ to SQL checks on update and delete.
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
    [Table(Name = "AssociacaoDeTag")]
    public class AssociacaoDeTagEntity : BasicEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _Id;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdTag;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Tela;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Rotulo;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _Obrigatorio;
		
		/// <summary>
		/// LINQ to SQL writes the database-generated key back into this property after the insert
		/// is submitted.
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
				// Compares array references, so a new array with identical bytes still counts as a
				// change.
				if ((object.Equals(this._TimeStamp, value) == false))
				{
					this._TimeStamp = value;
					this.SendPropertyChanged("TimeStamp");
				}
			}
		}
		
		[Column]
		public int IdTag
		{
			get
			{
				return this._IdTag;
			}
			set
			{
				if ((this._IdTag != value))
				{
					this._IdTag = value;
					this.SendPropertyChanged("IdTag");
				}
			}
		}

        [Column]
        public string Tela
		{
			get
			{
				return this._Tela;
			}
			set
			{
				// Ordinal and case-sensitive: "Cliente" to "cliente" calls SendPropertyChanged.
				if ((string.Equals(this._Tela, value) == false))
				{
					this._Tela = value;
					this.SendPropertyChanged("Tela");
				}
			}
		}
		
		[Column]
		public string Rotulo
		{
			get
			{
				return this._Rotulo;
			}
			set
			{
				if ((string.Equals(this._Rotulo, value) == false))
				{
					this._Rotulo = value;
					this.SendPropertyChanged("Rotulo");
				}
			}
		}
		
		/// <summary>
		/// DbType declares the column as smallint rather than the bit that a bool would normally
		/// map to. LINQ to SQL therefore sends and reads this flag as a small integer.
		/// </summary>
		[Column(DbType="smallint")]
		public bool Obrigatorio
		{
			get
			{
				return this._Obrigatorio;
			}
			set
			{
				if ((this._Obrigatorio != value))
				{
					this._Obrigatorio = value;
					this.SendPropertyChanged("Obrigatorio");
				}
			}
		}
    }
}
