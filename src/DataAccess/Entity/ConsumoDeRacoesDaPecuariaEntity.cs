/*
 * Maps one row of the ConsumoDeRacoesDaPecuaria table for LINQ to SQL. The row holds a
 * database-generated key, a version column, a DataDeReferencia date, an IdLocalDePecuaria and
 * seven integer NumeroDe counts, one per animal category named in the properties. Every setter
 * stores into its private backing field and calls SendPropertyChanged with the matching
 * EntityPropertyNames constant only when the value differs. Unlike ConsumoDeRacaoDaPecuariaEntity,
 * it has no handler for other objects' change events.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;


namespace DataAccess.Entity {
	#pragma warning disable 1591

    [global::System.Data.Linq.Mapping.TableAttribute(Name = "ConsumoDeRacoesDaPecuaria")]

	public class ConsumoDeRacoesDaPecuariaEntity : BasicEntity {
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private int _id;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private byte[] _timeStamp;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private System.DateTime _dataDeReferencia;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private int _idLocalDePecuaria;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private int _numeroDeBezerros;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private int _numeroDeBezerras;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private int _numeroDeNovilhos;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private int _numeroDeNovilhas;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private int _numeroDeBois;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private int _numeroDeVacas;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private int _numeroDeTouros;

					
		/// <summary>
		/// The database assigns this key on insert, and LINQ to SQL reads it back after
		/// SubmitChanges; a new instance holds 0 until then unless it is set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
		public override int Id
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					this._id = value;
					this.SendPropertyChanged(EntityPropertyNames.Id);
				}
			}
		}
		
		/// <summary>
		/// LINQ to SQL uses this version column for optimistic concurrency checks when it updates
		/// or deletes the row.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
		public override byte[] TimeStamp
		{
			get
			{
				return this._timeStamp;
			}
			set
			{
				// The comparison is by reference, because arrays do not override Equals: a fresh
				// array with identical bytes still replaces the field and raises the notification.
				if (object.Equals(this._timeStamp, value) == false)
				{
					this._timeStamp = value;
					this.SendPropertyChanged(EntityPropertyNames.TimeStamp);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.DateTime DataDeReferencia
		{
			get
			{
				return this._dataDeReferencia;
			}
			set
			{
				// DateTime inequality looks only at ticks and ignores Kind. A value with the same
				// ticks but a different Kind counts as no change, so the stored Kind stays the old
				// one and nothing is raised.
				if ((this._dataDeReferencia != value))
				{
					this._dataDeReferencia = value;
					this.SendPropertyChanged(EntityPropertyNames.DataDeReferencia);
				}
			}
		}
		
		/// <summary>
		/// No association is declared on this property, so the id is stored and compared as a plain
		/// integer.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdLocalDePecuaria
		{
			get
			{
				return this._idLocalDePecuaria;
			}
			set
			{
				if ((this._idLocalDePecuaria != value))
				{
					this._idLocalDePecuaria = value;
					this.SendPropertyChanged(EntityPropertyNames.IdLocalDePecuaria);
				}
			}
		}
		
		/// <summary>
		/// This is the first of seven int count columns, NumeroDeBezerros through NumeroDeTouros.
		/// The setters accept any int, negatives included, and apply no range check before storing
		/// and notifying.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int NumeroDeBezerros
		{
			get
			{
				return this._numeroDeBezerros;
			}
			set
			{
				if ((this._numeroDeBezerros != value))
				{
					this._numeroDeBezerros = value;
					this.SendPropertyChanged(EntityPropertyNames.NumeroDeBezerros);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int NumeroDeBezerras
		{
			get
			{
				return this._numeroDeBezerras;
			}
			set
			{
				if ((this._numeroDeBezerras != value))
				{
					this._numeroDeBezerras = value;
					this.SendPropertyChanged(EntityPropertyNames.NumeroDeBezerras);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int NumeroDeNovilhos
		{
			get
			{
				return this._numeroDeNovilhos;
			}
			set
			{
				if ((this._numeroDeNovilhos != value))
				{
					this._numeroDeNovilhos = value;
					this.SendPropertyChanged(EntityPropertyNames.NumeroDeNovilhos);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int NumeroDeNovilhas
		{
			get
			{
				return this._numeroDeNovilhas;
			}
			set
			{
				if ((this._numeroDeNovilhas != value))
				{
					this._numeroDeNovilhas = value;
					this.SendPropertyChanged(EntityPropertyNames.NumeroDeNovilhas);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int NumeroDeBois
		{
			get
			{
				return this._numeroDeBois;
			}
			set
			{
				if ((this._numeroDeBois != value))
				{
					this._numeroDeBois = value;
					this.SendPropertyChanged(EntityPropertyNames.NumeroDeBois);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int NumeroDeVacas
		{
			get
			{
				return this._numeroDeVacas;
			}
			set
			{
				if ((this._numeroDeVacas != value))
				{
					this._numeroDeVacas = value;
					this.SendPropertyChanged(EntityPropertyNames.NumeroDeVacas);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int NumeroDeTouros
		{
			get
			{
				return this._numeroDeTouros;
			}
			set
			{
				// As in the other setters, only a changed count reaches SendPropertyChanged;
				// repeating the current count is silent.
				if ((this._numeroDeTouros != value))
				{
					this._numeroDeTouros = value;
					this.SendPropertyChanged(EntityPropertyNames.NumeroDeTouros);
				}
			}
		}
	}

	#pragma warning restore 169
}
