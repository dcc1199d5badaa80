/*
 * Maps each row of the ItemDeClassificacaoDeProduto table to an object through LINQ to SQL
 * attributes, with one private backing field per column behind a public property. Each setter
 * stores a new value only when it differs from the current one, then calls the inherited
 * OnPropertyChanged with the column's name taken from Fields. Writing an equal value therefore
 * changes nothing and raises nothing. BOChanged has the shape of a PropertyChanged handler, so
 * another object can push its IdClassificacao into this entity whenever that property changes.
 */
namespace DataAccess.Entity
{
    using System;
    using System.Data.Linq.Mapping;
    using System.ComponentModel;
    using System.Diagnostics;
    using Domain.entity;

    #region Metadata
    /// <summary>
	///Esta classe é uma representação da tabela ItemDeClassificacaoDeProduto do banco dados com a finalidade de mapear as colunas e armazernar os dados
    /// </summary> 
    #endregion
    [global::System.Data.Linq.Mapping.TableAttribute(Name="ItemDeClassificacaoDeProduto")]
    public class ItemDeClassificacaoDeProdutoEntity : BasicEntity
	{
        
		/// <summary>
		/// Backing fields are hidden from debugger windows, so inspecting an instance shows each
		/// value once, through its mapped property.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _id;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _timeStamp;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _idClassificacao;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _idVariavel;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _quantidadeBase;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _leitura;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _percentagemDesconto;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _quantidadeDesconto;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isDescontoFixado;
        #region Properties

        /// <summary>
        /// The database creates this key on insert and LINQ to SQL reads it back. A new entity
        /// keeps the default of zero unless something sets it.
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
                    this.OnPropertyChanged(Fields.Id.Name);
				}
			}
		}
		
		/// <summary>
		/// Marked as the row version, so LINQ to SQL uses it to detect concurrent changes when
		/// updating and refreshes it after each write.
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
				// object.Equals on arrays compares references, so assigning a new array with
				// identical bytes still counts as a change and notifies.
				if ((object.Equals(this._timeStamp, value) != true))
				{
					this._timeStamp = value;
                    this.OnPropertyChanged(Fields.TimeStamp.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdClassificacao
		{
			get
			{
				return this._idClassificacao;
			}
			set
			{
				if ((this._idClassificacao != value))
				{
					this._idClassificacao = value;
                    this.OnPropertyChanged(Fields.IdClassificacao.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdVariavel
		{
			get
			{
				return this._idVariavel;
			}
			set
			{
				if ((this._idVariavel != value))
				{
					this._idVariavel = value;
                    this.OnPropertyChanged(Fields.IdVariavel.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int QuantidadeBase
		{
			get
			{
				return this._quantidadeBase;
			}
			set
			{
				if ((this._quantidadeBase != value))
				{
					this._quantidadeBase = value;
                    this.OnPropertyChanged(Fields.QuantidadeBase.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal Leitura
		{
			get
			{
				return this._leitura;
			}
			set
			{
				if ((this._leitura != value))
				{
					this._leitura = value;
                    this.OnPropertyChanged(Fields.Leitura.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PercentagemDesconto
		{
			get
			{
				return this._percentagemDesconto;
			}
			set
			{
				if ((this._percentagemDesconto != value))
				{
					this._percentagemDesconto = value;
                    this.OnPropertyChanged(Fields.PercentagemDesconto.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int QuantidadeDesconto
		{
			get
			{
				return this._quantidadeDesconto;
			}
			set
			{
				if ((this._quantidadeDesconto != value))
				{
					this._quantidadeDesconto = value;
                    this.OnPropertyChanged(Fields.QuantidadeDesconto.Name);
				}
			}
		}
		
		/// <summary>
		/// The bool is stored in a smallint column rather than a bit column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
		public bool IsDescontoFixado
		{
			get
			{
				return this._isDescontoFixado;
			}
			set
			{
				if ((this._isDescontoFixado != value))
				{
					this._isDescontoFixado = value;
                    this.OnPropertyChanged(Fields.IsDescontoFixado.Name);
				}
			}
		}
        #endregion

        /// <summary>
        /// Copies IdClassificacao from the sender when the sender reports a change to that property
        /// and ignores every other property name. The value is read by reflection, so any sender
        /// with an int property of that name works. Example: the sender reports IdClassificacao = 7
        /// while this entity holds 3, so the setter stores 7 and notifies. If this entity already
        /// holds 7, nothing happens.
        /// </summary>
        public void BOChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!(e.PropertyName == "IdClassificacao")) { return; }

            // Every exception is swallowed and IdClassificacao stays as it was. A sender without
            // the property makes GetProperty return null and the call fail, and a null or non-int
            // value fails the cast.
            try
            {
                this.IdClassificacao = (int)sender.GetType().GetProperty(e.PropertyName).GetValue(sender, null);
            }
            catch { };
            
            
        }
    }
}
