/*
 * Maps one row of the ManutencaoAgendada table for LINQ to SQL. The columns are a key, a version
 * stamp, item and type keys, an optional rule key, a cycle text, Previsto/Realizado pairs of
 * meter, Km and date values, and notes. Nullable types let IdRegra and all six Previsto/Realizado
 * columns hold NULL, while the plain int keys always carry a number. Each setter stores its value
 * and calls OnPropertyChanged from BasicEntity only when it differs from the current one.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Domain.entity;
using Infra;
using Constants;
using Constants.Enums;
using DataTransfer;
using DataTransfer.Extension;
using DataTransfer.Attribute;
using DataAccess.Entity;


namespace DataAccess.Entity {
	[Table(Name="ManutencaoAgendada")]	
	public class ManutencaoAgendadaEntity : BasicEntity
	{
		#region Private Fields

		#region Chaves Privadas

		/// <summary>
		/// Backing field for the generated key. Like every field here, it is hidden from debugger
		/// views so only the properties appear.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _id;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _timeStamp;

		#endregion

		#region Atributos Privados

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idRegra;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _idItemDeImobilizado;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _idTipoDeManutencao;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _tipoDeCiclo;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _horimetroPrevisto;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _kmPrevisto;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? _dataPrevista;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _horimetroRealizado;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _kmRealizado;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? _dataRealizada;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _observacoes;

		#endregion



		#endregion

		#region Public Properties

		#region Chaves Públicas

		/// <summary>
		/// LINQ to SQL assigns this key from the database on insert, so code must not rely on its
		/// value before changes are submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
		public override int Id
		{
			get
			{
				return _id;
			}
			set 
			{
				if (_id != value)
				{
					_id = value;
					OnPropertyChanged(PropertyNames.Id);
				}
			}
		}

		/// <summary>
		/// Version column for optimistic concurrency. LINQ to SQL checks it on update and delete
		/// and refreshes it from the database afterwards.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
		public override byte[] TimeStamp
		{
			get
			{
				return _timeStamp;
			}
			set 
			{
				// Reference comparison of byte arrays: a fresh array with the same bytes still
				// raises a notification.
				if (!Object.Equals(_timeStamp, value))
				{
					_timeStamp = value;
					OnPropertyChanged(PropertyNames.TimeStamp);
				}
			}
		}

		#endregion

		#region Propriedades

		/// <summary>
		/// Lifted comparison on int?: null against null is equal and raises nothing. Changing null
		/// to 0, or 0 to null, counts as a change and notifies.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int? IdRegra
		{
			get
			{
				return _idRegra;
			}
			set 
			{
				if (_idRegra != value)
				{
					_idRegra = value;
					OnPropertyChanged(PropertyNames.IdRegra);
				}
			}
		}

		/// <summary>
		/// Non-nullable key: an unset instance holds 0 rather than NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdItemDeImobilizado
		{
			get
			{
				return _idItemDeImobilizado;
			}
			set 
			{
				if (_idItemDeImobilizado != value)
				{
					_idItemDeImobilizado = value;
					OnPropertyChanged(PropertyNames.IdItemDeImobilizado);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdTipoDeManutencao
		{
			get
			{
				return _idTipoDeManutencao;
			}
			set 
			{
				if (_idTipoDeManutencao != value)
				{
					_idTipoDeManutencao = value;
					OnPropertyChanged(PropertyNames.IdTipoDeManutencao);
				}
			}
		}

		/// <summary>
		/// Compared by text, so reassigning the same cycle string does not notify.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string TipoDeCiclo
		{
			get
			{
				return _tipoDeCiclo;
			}
			set 
			{
				if (_tipoDeCiclo != value)
				{
					_tipoDeCiclo = value;
					OnPropertyChanged(PropertyNames.TipoDeCiclo);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int? HorimetroPrevisto
		{
			get
			{
				return _horimetroPrevisto;
			}
			set 
			{
				if (_horimetroPrevisto != value)
				{
					_horimetroPrevisto = value;
					OnPropertyChanged(PropertyNames.HorimetroPrevisto);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int? KmPrevisto
		{
			get
			{
				return _kmPrevisto;
			}
			set 
			{
				if (_kmPrevisto != value)
				{
					_kmPrevisto = value;
					OnPropertyChanged(PropertyNames.KmPrevisto);
				}
			}
		}

		/// <summary>
		/// DateTime? comparison is equal when both values are null or share the same ticks. It
		/// ignores DateTimeKind, so the same instant assigned with another Kind raises no event.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public DateTime? DataPrevista
		{
			get
			{
				return _dataPrevista;
			}
			set 
			{
				if (_dataPrevista != value)
				{
					_dataPrevista = value;
					OnPropertyChanged(PropertyNames.DataPrevista);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int? HorimetroRealizado
		{
			get
			{
				return _horimetroRealizado;
			}
			set 
			{
				if (_horimetroRealizado != value)
				{
					_horimetroRealizado = value;
					OnPropertyChanged(PropertyNames.HorimetroRealizado);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int? KmRealizado
		{
			get
			{
				return _kmRealizado;
			}
			set 
			{
				if (_kmRealizado != value)
				{
					_kmRealizado = value;
					OnPropertyChanged(PropertyNames.KmRealizado);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public DateTime? DataRealizada
		{
			get
			{
				return _dataRealizada;
			}
			set 
			{
				if (_dataRealizada != value)
				{
					_dataRealizada = value;
					OnPropertyChanged(PropertyNames.DataRealizada);
				}
			}
		}

		/// <summary>
		/// Free text. Null and an empty string are different values here, so switching between them
		/// raises a notification.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Observacoes
		{
			get
			{
				return _observacoes;
			}
			set 
			{
				if (_observacoes != value)
				{
					_observacoes = value;
					OnPropertyChanged(PropertyNames.Observacoes);
				}
			}
		}

		#endregion
		#endregion
	}
}
