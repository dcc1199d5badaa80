/*
 * Maps one row of the ProdutoDeBeneficiamento table to an object for LINQ to SQL. The row holds
 * the keys of a beneficiamento, a stock item and a storage place, plus a lot number, two
 * quantities and a yield. Each mapped property keeps its value in a private backing field and
 * calls SendPropertyChanged only when the new value differs from the stored one, so assigning the
 * same value again raises nothing. BOChanged can be subscribed to another object's PropertyChanged
 * event so that a change to that object's IdBeneficiamento is copied into this row.
 */
using Domain.entity;
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.ComponentModel;

namespace DataAccess.Entity
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="ProdutoDeBeneficiamento")]
	public class ProdutoDeBeneficiamentoEntity : BasicEntity
	{
		
		/// <summary>
		/// The backing fields are hidden from the debugger, so inspecting an instance shows only
		/// the public properties, and their setters are where change notifications come from.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _Id;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _IdBeneficiamento;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _IdItemDeEstoque;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _IdLocalDeArmazenagem;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _NumeroDoLote;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _Quantidade;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _QuantidadeEmUnidadesBasicas;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private decimal _Rendimento;
		
		/// <summary>
		/// IsDbGenerated means the database supplies this value on insert and LINQ to SQL writes it
		/// back here after submitting, so a new instance holds 0 until then.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
		public override int Id
		{
			get => this._Id;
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
		/// IsVersion marks the row-version column that LINQ to SQL compares on update and delete
		/// for optimistic concurrency.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
		public override byte[] TimeStamp
		{
			get => this._TimeStamp;
			set
			{
				// object.Equals on two arrays compares references, so a new array with identical
				// bytes still counts as a change and raises a notification.
				if ((object.Equals(this._TimeStamp, value) == false))
				{
					this._TimeStamp = value;
                    this.SendPropertyChanged(nameof(TimeStamp));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int IdBeneficiamento
		{
			get => this._IdBeneficiamento;
			set
			{
				if ((this._IdBeneficiamento != value))
				{
					this._IdBeneficiamento = value;
                    this.SendPropertyChanged(nameof(IdBeneficiamento));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int IdItemDeEstoque
		{
			get => this._IdItemDeEstoque;
			set
			{
				if ((this._IdItemDeEstoque != value))
				{
					this._IdItemDeEstoque = value;
                    this.SendPropertyChanged(nameof(IdItemDeEstoque));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int IdLocalDeArmazenagem
		{
			get => this._IdLocalDeArmazenagem;
			set
			{
				if ((this._IdLocalDeArmazenagem != value))
				{
					this._IdLocalDeArmazenagem = value;
                    this.SendPropertyChanged("IdLocalDeArmazenagem");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string NumeroDoLote
		{
			get => this._NumeroDoLote;
			set
			{
				// Static string.Equals is ordinal and case-sensitive and treats two nulls as
				// equal, so "L1" to "l1" notifies while null to null does not.
				if ((string.Equals(this._NumeroDoLote, value) == false))
				{
					this._NumeroDoLote = value;
                    this.SendPropertyChanged("NumeroDoLote");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public decimal Quantidade
		{
			get => this._Quantidade;
			set
			{
				// Decimal comparison ignores trailing zeros, so setting 2.50m when 2.5m is stored
				// is no change and raises nothing.
				if ((this._Quantidade != value))
				{
					this._Quantidade = value;
                    this.SendPropertyChanged("Quantidade");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public decimal QuantidadeEmUnidadesBasicas
		{
			get => this._QuantidadeEmUnidadesBasicas;
			set
			{
				if ((this._QuantidadeEmUnidadesBasicas != value))
				{
					this._QuantidadeEmUnidadesBasicas = value;
                    this.SendPropertyChanged("QuantidadeEmUnidadesBasicas");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public decimal Rendimento
		{
			get => this._Rendimento;
			set
			{
				if ((this._Rendimento != value))
				{
					this._Rendimento = value;
                    this.SendPropertyChanged("Rendimento");
				}
			}
		}

		/// <summary>
		/// Has the PropertyChangedEventHandler signature so it can be attached to another object's
		/// PropertyChanged; every property name other than IdBeneficiamento returns at once.
		/// </summary>
		public void BOChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName != "IdBeneficiamento") return;
			try
			{
                // Reads the sender's IdBeneficiamento by reflection, so any sender type with that
                // property works; a sender value of 7 sets 7 here and notifies unless 7 is already
                // stored. A missing property, a null value or a value that is not a boxed int
                // throws, the empty catch swallows it and the current value stays.
                this.IdBeneficiamento = (int)sender.GetType().GetProperty("IdBeneficiamento").GetValue(sender, null);
			}
			catch
			{
			}
		}
	}
}
