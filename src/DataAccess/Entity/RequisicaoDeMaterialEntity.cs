/*
 * Maps one row of the RequisicaoDeMaterial table for LINQ to SQL. The row holds the storage place
 * and ano agricola keys, optional cost-centre and approver keys, a requester name, an issue date
 * and three free-text fields: Situacao, Observacao and Origem. Every setter writes a private
 * backing field and calls SendPropertyChanged only when the value differs from the stored one, so
 * reassigning an equal value is silent. Unlike some sibling entities, it has no handler for
 * copying keys from another object's change events.
 */
using Domain.entity;
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="RequisicaoDeMaterial")]
	public class RequisicaoDeMaterialEntity : BasicEntity
	{
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _Id;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _IdLocalDeArmazenagem;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdCentroDeCusto;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _NomeRequisitante;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdAprovador;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _IdAnoAgricola;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private System.DateTime _DataDeEmissao;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _Situacao;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _Observacao;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _Origem;
		
		/// <summary>
		/// The database generates this key on insert and LINQ to SQL writes it back after submit;
		/// before that an instance holds 0.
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
		/// IsVersion makes LINQ to SQL include this value in update and delete checks so that a row
		/// changed by someone else is detected; the setter compares array references only.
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
		public int IdLocalDeArmazenagem
		{
			get { return this._IdLocalDeArmazenagem; }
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
		public System.Nullable<int> IdCentroDeCusto
		{
			get { return this._IdCentroDeCusto; }
			set
			{
				// Nullable comparison: null to null is no change, null to 3 or 3 to null is a
				// change and notifies.
				if ((this._IdCentroDeCusto != value))
				{
					this._IdCentroDeCusto = value;
                    this.SendPropertyChanged("IdCentroDeCusto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string NomeRequisitante
		{
			get { return this._NomeRequisitante; }
			set
			{
				// Ordinal, case-sensitive comparison; changing only letter case still notifies,
				// and two nulls count as equal.
				if ((string.Equals(this._NomeRequisitante, value) == false))
				{
					this._NomeRequisitante = value;
                    this.SendPropertyChanged("NomeRequisitante");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public System.Nullable<int> IdAprovador
		{
			get { return this._IdAprovador; }
			set
			{
				// Same lifted int? rules as IdCentroDeCusto: only a move between null and a
				// number, or between two different numbers, notifies.
				if ((this._IdAprovador != value))
				{
					this._IdAprovador = value;
                    this.SendPropertyChanged("IdAprovador");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public int IdAnoAgricola
		{
			get { return this._IdAnoAgricola; }
			set
			{
				if ((this._IdAnoAgricola != value))
				{
					this._IdAnoAgricola = value;
                    this.SendPropertyChanged("IdAnoAgricola");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public System.DateTime DataDeEmissao
		{
			get { return this._DataDeEmissao; }
			set
			{
				// DateTime inequality compares ticks only, so the same instant with a different
				// Kind is no change, while any difference down to one tick notifies.
				if ((this._DataDeEmissao != value))
				{
					this._DataDeEmissao = value;
                    this.SendPropertyChanged("DataDeEmissao");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string Situacao
		{
			get { return this._Situacao; }
			set
			{
				// Situacao is a free string compared ordinally, so "Aberta" and "aberta" are
				// different values here.
				if ((string.Equals(this._Situacao, value) == false))
				{
					this._Situacao = value;
                    this.SendPropertyChanged("Situacao");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string Observacao
		{
			get { return this._Observacao; }
			set
			{
				if ((string.Equals(this._Observacao, value) == false))
				{
					this._Observacao = value;
                    this.SendPropertyChanged("Observacao");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string Origem
		{
			get { return this._Origem; }
			set
			{
				// As with the other text columns, an empty string and null are different values,
				// so switching between them raises a notification.
				if ((string.Equals(this._Origem, value) == false))
				{
					this._Origem = value;
                    this.SendPropertyChanged("Origem");
				}
			}
		}
	}
}
