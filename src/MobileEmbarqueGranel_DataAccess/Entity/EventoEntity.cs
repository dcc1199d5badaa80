/*
 * Maps each row of the Evento table to an object through LINQ to SQL attributes. A row records who
 * created it and when, an origin name with an id, a class name, a text payload and an optional
 * processing time. As in the other entities, each setter stores a value only when it differs and
 * then calls the inherited OnPropertyChanged with the column name from Fields. The nullable
 * DataEHoraDoProcessamento lets a row exist without a processing time.
 */
namespace DataAccess.Entity
{
    using System;
    using System.Data.Linq.Mapping;
    using System.Diagnostics;
    using Domain.entity;

    #region Metadata
    /// <summary>
	///Esta classe é uma representação da tabela Evento do banco dados com a finalidade de mapear as colunas e armazernar os dados
    /// </summary> 
    #endregion
    [global::System.Data.Linq.Mapping.TableAttribute(Name="Evento")]
    public class EventoEntity : BasicEntity
	{
		
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _id;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _timeStamp;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.DateTime _dataEHoraDaCriacao;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _idUsuario;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _origem;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _idOrigem;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _classe;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _dados;
		[global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private global::System.Nullable<System.DateTime> _dataEHoraDoProcessamento;

        #region Properties
        /// <summary>
        /// The database generates the key on insert, so code that needs an event's id must read it
        /// after the insert has been submitted.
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
		/// LINQ to SQL checks this row version on update, so two writers changing the same event
		/// conflict rather than silently overwriting each other.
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
				if ((object.Equals(this._timeStamp, value) != true))
				{
					this._timeStamp = value;
                    this.OnPropertyChanged(Fields.TimeStamp.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.DateTime DataEHoraDaCriacao
		{
			get
			{
				return this._dataEHoraDaCriacao;
			}
			set
			{
				// The creation time is whatever the caller assigns, since nothing here stamps it.
				// A value left unset stays at DateTime.MinValue.
				if ((this._dataEHoraDaCriacao != value))
				{
					this._dataEHoraDaCriacao = value;
                    this.OnPropertyChanged(Fields.DataEHoraDaCriacao.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdUsuario
		{
			get
			{
				return this._idUsuario;
			}
			set
			{
				if ((this._idUsuario != value))
				{
					this._idUsuario = value;
                    this.OnPropertyChanged(Fields.IdUsuario.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Origem
		{
			get
			{
				return this._origem;
			}
			set
			{
				if ((string.Equals(this._origem, value) != true))
				{
					this._origem = value;
                    this.OnPropertyChanged(Fields.Origem.Name);
				}
			}
		}
		
		/// <summary>
		/// Origem and IdOrigem are independent columns; the class does not check that the id
		/// belongs to the named origin.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdOrigem
		{
			get
			{
				return this._idOrigem;
			}
			set
			{
				if ((this._idOrigem != value))
				{
					this._idOrigem = value;
                    this.OnPropertyChanged(Fields.IdOrigem.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Classe
		{
			get
			{
				return this._classe;
			}
			set
			{
				if ((string.Equals(this._classe, value) != true))
				{
					this._classe = value;
                    this.OnPropertyChanged(Fields.Classe.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Dados
		{
			get
			{
				return this._dados;
			}
			set
			{
				// The payload is an unparsed string compared ordinally, so any difference in the
				// text, even whitespace, counts as a change.
				if ((string.Equals(this._dados, value) != true))
				{
					this._dados = value;
                    this.OnPropertyChanged(Fields.Dados.Name);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public global::System.Nullable<System.DateTime> DataEHoraDoProcessamento
		{
			get
			{
				return this._dataEHoraDoProcessamento;
			}
			set
			{
				// Null to null is silent, while null against a time, or two different times,
				// counts as a change. Setting a time and then clearing it to null notifies twice.
				if ((this._dataEHoraDoProcessamento != value))
				{
					this._dataEHoraDoProcessamento = value;
                    this.OnPropertyChanged(Fields.DataEHoraDoProcessamento.Name);
				}
			}
		}
        #endregion
    }
}
