/*
 * Maps one row of the ConsumoDeRacaoDaPecuaria table for LINQ to SQL. The row holds a
 * database-generated key, a version column, three integer ids and seven decimal ConsumoPor values,
 * one per animal category named in the properties. Each setter stores the new value in its private
 * backing field and calls SendPropertyChanged with the matching EntityPropertyNames constant, but
 * only when the value differs, so assigning the same value raises nothing. BO_PropertyChanged can
 * be subscribed to another object's change events, and it copies that object's IdConsumoDeRacoes
 * across by reflection.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.ComponentModel;
using Domain.entity;


namespace DataAccess.Entity {
	#pragma warning disable 1591

    [global::System.Data.Linq.Mapping.TableAttribute(Name = "ConsumoDeRacaoDaPecuaria")]

	public class ConsumoDeRacaoDaPecuariaEntity : BasicEntity {
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private int _id;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private byte[] _timeStamp;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private int _idConsumoDeRacoes;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private int _idLocalDeArmazenagem;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private int _idItemDeEstoque;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private decimal _consumoPorBezerro;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private decimal _consumoPorBezerra;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private decimal _consumoPorNovilho;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private decimal _consumoPorNovilha;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private decimal _consumoPorBoi;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private decimal _consumoPorVaca;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute( System.Diagnostics.DebuggerBrowsableState.Never )]
		
		private decimal _consumoPorTouro;

					
		/// <summary>
		/// The database assigns this key on insert, and LINQ to SQL reads it back after
		/// SubmitChanges, so a new instance holds 0 until then unless it is set.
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
				// Because of this equality guard, setting the same id again sends no change
				// notification.
				if ((this._id != value))
				{
					this._id = value;
					this.SendPropertyChanged(EntityPropertyNames.Id);
				}
			}
		}
		
		/// <summary>
		/// LINQ to SQL compares this version column on update and delete to detect that the row
		/// changed since it was read.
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
				// Arrays do not override Equals, so this compares references and not contents: a
				// different array holding the same bytes still replaces the field and raises the
				// notification.
				if (object.Equals(this._timeStamp, value) == false)
				{
					this._timeStamp = value;
					this.SendPropertyChanged(EntityPropertyNames.TimeStamp);
				}
			}
		}

		/// <summary>
		/// Plain integer column, and the value that BO_PropertyChanged copies in from the object it
		/// listens to.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdConsumoDeRacoes
		{
			get
			{
				return this._idConsumoDeRacoes;
			}
			set
			{
				if ((this._idConsumoDeRacoes != value))
				{
					this._idConsumoDeRacoes = value;
					this.SendPropertyChanged(EntityPropertyNames.IdConsumoDeRacoes);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdLocalDeArmazenagem
		{
			get
			{
				return this._idLocalDeArmazenagem;
			}
			set
			{
				if ((this._idLocalDeArmazenagem != value))
				{
					this._idLocalDeArmazenagem = value;
					this.SendPropertyChanged(EntityPropertyNames.IdLocalDeArmazenagem);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdItemDeEstoque
		{
			get
			{
				return this._idItemDeEstoque;
			}
			set
			{
				if ((this._idItemDeEstoque != value))
				{
					this._idItemDeEstoque = value;
					this.SendPropertyChanged(EntityPropertyNames.IdItemDeEstoque);
				}
			}
		}
		
		/// <summary>
		/// This is the first of seven decimal columns, ConsumoPorBezerro through ConsumoPorTouro,
		/// and all share the guarded-setter pattern. Decimal != compares numeric value, so 1.0m and
		/// 1.00m are equal: assigning 1.00m after 1.0m keeps the old field and raises nothing.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ConsumoPorBezerro
		{
			get
			{
				return this._consumoPorBezerro;
			}
			set
			{
				if ((this._consumoPorBezerro != value))
				{
					this._consumoPorBezerro = value;
					this.SendPropertyChanged(EntityPropertyNames.ConsumoPorBezerro);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ConsumoPorBezerra
		{
			get
			{
				return this._consumoPorBezerra;
			}
			set
			{
				if ((this._consumoPorBezerra != value))
				{
					this._consumoPorBezerra = value;
					this.SendPropertyChanged(EntityPropertyNames.ConsumoPorBezerra);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ConsumoPorNovilho
		{
			get
			{
				return this._consumoPorNovilho;
			}
			set
			{
				if ((this._consumoPorNovilho != value))
				{
					this._consumoPorNovilho = value;
					this.SendPropertyChanged(EntityPropertyNames.ConsumoPorNovilho);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ConsumoPorNovilha
		{
			get
			{
				return this._consumoPorNovilha;
			}
			set
			{
				if ((this._consumoPorNovilha != value))
				{
					this._consumoPorNovilha = value;
					this.SendPropertyChanged(EntityPropertyNames.ConsumoPorNovilha);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ConsumoPorBoi
		{
			get
			{
				return this._consumoPorBoi;
			}
			set
			{
				if ((this._consumoPorBoi != value))
				{
					this._consumoPorBoi = value;
					this.SendPropertyChanged(EntityPropertyNames.ConsumoPorBoi);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ConsumoPorVaca
		{
			get
			{
				return this._consumoPorVaca;
			}
			set
			{
				if ((this._consumoPorVaca != value))
				{
					this._consumoPorVaca = value;
					this.SendPropertyChanged(EntityPropertyNames.ConsumoPorVaca);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ConsumoPorTouro
		{
			get
			{
				return this._consumoPorTouro;
			}
			set
			{
				if ((this._consumoPorTouro != value))
				{
					this._consumoPorTouro = value;
					this.SendPropertyChanged(EntityPropertyNames.ConsumoPorTouro);
				}
			}
		}
        
		
		#region Methods
		
		/// <summary>
		/// Its signature matches PropertyChangedEventHandler, so it can be attached to another
		/// object's PropertyChanged event; notifications for any other property name are ignored.
		/// </summary>
		public void BO_PropertyChanged(object sender, PropertyChangedEventArgs e) {
 			// The property name is compared as an exact, case-sensitive string, so it must match
 			// the name the sender raises character for character.
 			if (e.PropertyName == "IdConsumoDeRacoes") {
               try {
                  // Reflection reads the sender's own IdConsumoDeRacoes property. If it now holds
                  // 42, this entity's IdConsumoDeRacoes becomes 42 and, being different, raises
                  // its own notification. A null sender, a sender without that property, or a
                  // value that is not a boxed int throws before the assignment, and the empty
                  // catch leaves the current value as it was.
                  this.IdConsumoDeRacoes = (int)sender.GetType().GetProperty("IdConsumoDeRacoes").GetValue(sender, null); 
               }catch{}
           }
        }   
        #endregion
	}

	#pragma warning restore 169
}
