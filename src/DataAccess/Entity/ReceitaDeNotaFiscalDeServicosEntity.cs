/*
 * Maps one row of the ReceitaDeNotaFiscalDeServicos table for LINQ to SQL: a decimal value linked
 * to a nota and an accounting account, with optional keys for a business unit and a contract.
 * Setters store into private fields and call SendPropertyChanged only on a real change.
 * NotaChanged is meant to be attached to the PropertyChanged event of the object whose Id feeds
 * IdNota; when that object's Id changes, the value is copied into IdNota through its setter.
 */
using Domain.entity;
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.ComponentModel;

namespace DataAccess.Entity
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="ReceitaDeNotaFiscalDeServicos")]
	public class ReceitaDeNotaFiscalDeServicosEntity : BasicEntity
	{
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _Id;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _IdNota;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _IdContaContabil;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdUnidadeDeNegocio;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdContrato;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _Valor;
		
		/// <summary>
		/// Database-generated primary key, filled in by LINQ to SQL after insert and 0 before it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
		public override int Id
		{
			get { return this._Id; }
			set
			{
				if ((this._Id != value))
				{
					this._Id = value;
                    this.SendPropertyChanged(nameof(Id));
				}
			}
		}
		
		/// <summary>
		/// Version column used by LINQ to SQL for optimistic concurrency; an array with equal bytes
		/// but a different reference still counts as a change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
		public override byte[] TimeStamp
		{
			get { return this._TimeStamp; }
			set
			{
				if ((object.Equals(this._TimeStamp, value) == false))
				{
					this._TimeStamp = value;
                    this.SendPropertyChanged(nameof(TimeStamp));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int IdNota
		{
			get { return this._IdNota; }
			set
			{
				if ((this._IdNota != value))
				{
					this._IdNota = value;
                    this.SendPropertyChanged("IdNota");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int IdContaContabil
		{
			get { return this._IdContaContabil; }
			set
			{
				if ((this._IdContaContabil != value))
				{
					this._IdContaContabil = value;
                    this.SendPropertyChanged("IdContaContabil");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public System.Nullable<int> IdUnidadeDeNegocio
		{
			get { return this._IdUnidadeDeNegocio; }
			set
			{
				// Lifted comparison on int? treats two nulls as equal and null versus a number as
				// different, so clearing 5 to null notifies while setting null again does not.
				if ((this._IdUnidadeDeNegocio != value))
				{
					this._IdUnidadeDeNegocio = value;
                    this.SendPropertyChanged("IdUnidadeDeNegocio");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public System.Nullable<int> IdContrato
		{
			get { return this._IdContrato; }
			set
			{
				if ((this._IdContrato != value))
				{
					this._IdContrato = value;
                    this.SendPropertyChanged("IdContrato");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public decimal Valor
		{
			get { return this._Valor; }
			set
			{
				// Decimal comparison ignores trailing zeros, so 3.10m over 3.1m raises nothing.
				if ((this._Valor != value))
				{
					this._Valor = value;
                    this.SendPropertyChanged("Valor");
				}
			}
		}

		/// <summary>
		/// Listens for the sender's "Id" property, not "IdNota", and ignores every other name.
		/// </summary>
		public void NotaChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "Id":
                    // Reads Id by reflection and casts it to int, so a sender Id of 15 makes
                    // IdNota 15. There is no try/catch here: a sender without an Id property
                    // throws NullReferenceException and a non-int value throws
                    // InvalidCastException, both back to the code that raised the event.
                    this.IdNota = (int)sender.GetType().GetProperty("Id").GetValue(sender, null);
					return;
				default:
					return;
			}
		}
	}
}
