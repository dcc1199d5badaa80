/*
 * Maps one row of the EnderecoDeEmpresa table for LINQ to SQL. The row holds an address, five flag
 * columns, and tax and route text, and each column is backed by a private field. Every setter
 * writes its field and calls OnPropertyChanged from BasicEntity only when the new value differs,
 * so listeners see only real changes. BOChanged lets this entity follow another object's
 * IdEmpresa. Once it is subscribed to that object's PropertyChanged event, each IdEmpresa change
 * there is copied here, and this entity then raises its own notification.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Data;
using System.Reflection;
using System.Linq.Expressions;
using System.ComponentModel;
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
	[Table(Name="EnderecoDeEmpresa")]	
	public class EnderecoDeEmpresaEntity : BasicEntity
	{
		#region Private Fields

		#region Chaves Privadas

		/// <summary>
		/// DebuggerBrowsable Never hides every backing field in the debugger, so only the mapped
		/// properties show up when inspecting an instance.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _id;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _timeStamp;

		#endregion

		#region Atributos Privados

		/// <summary>
		/// Key of the related company row. It is set directly by callers or copied from another
		/// object through BOChanged.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _idEmpresa;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _logradouro;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _numero;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _complemento;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _bairro;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _cep;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isCorrespondencia;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isEntrega;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isCobranca;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isFaturamento;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isSede;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _inscricaoEstadual;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _roteiro;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _idMunicipio;

		#endregion



		#endregion

		#region Public Properties

		#region Chaves Públicas

		/// <summary>
		/// IsDbGenerated makes LINQ to SQL fill this value from the database after an insert. A new
		/// instance therefore carries the int default of 0 until its changes are submitted.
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
		/// IsVersion makes LINQ to SQL use this column for optimistic concurrency. Updates and
		/// deletes compare it with the stored row and raise a change conflict if the row was
		/// modified meanwhile.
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
				// Object.Equals on arrays compares references. Assigning a new array with
				// identical bytes still counts as a change and raises the event, while null over
				// null does not.
				if (!Object.Equals(_timeStamp, value))
				{
					_timeStamp = value;
					OnPropertyChanged(PropertyNames.TimeStamp);
				}
			}
		}

		#endregion

		#region Propriedades

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdEmpresa
		{
			get
			{
				return _idEmpresa;
			}
			set 
			{
				// The guard skips both the write and the notification when the same value is set
				// again. For example, setting 5 over 5 raises nothing, and setting 6 over 5 raises
				// one event.
				if (_idEmpresa != value)
				{
					_idEmpresa = value;
					OnPropertyChanged(PropertyNames.IdEmpresa);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Logradouro
		{
			get
			{
				return _logradouro;
			}
			set 
			{
				// String inequality compares text, not references, so assigning an equal string
				// built elsewhere raises no event.
				if (_logradouro != value)
				{
					_logradouro = value;
					OnPropertyChanged(PropertyNames.Logradouro);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Numero
		{
			get
			{
				return _numero;
			}
			set 
			{
				if (_numero != value)
				{
					_numero = value;
					OnPropertyChanged(PropertyNames.Numero);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Complemento
		{
			get
			{
				return _complemento;
			}
			set 
			{
				if (_complemento != value)
				{
					_complemento = value;
					OnPropertyChanged(PropertyNames.Complemento);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Bairro
		{
			get
			{
				return _bairro;
			}
			set 
			{
				if (_bairro != value)
				{
					_bairro = value;
					OnPropertyChanged(PropertyNames.Bairro);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Cep
		{
			get
			{
				return _cep;
			}
			set 
			{
				if (_cep != value)
				{
					_cep = value;
					OnPropertyChanged(PropertyNames.Cep);
				}
			}
		}

		/// <summary>
		/// DbType int stores this flag and the four that follow in integer columns. LINQ to SQL
		/// converts between bool and the column value on both read and write.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="int")]
		public bool IsCorrespondencia
		{
			get
			{
				return _isCorrespondencia;
			}
			set 
			{
				if (_isCorrespondencia != value)
				{
					_isCorrespondencia = value;
					OnPropertyChanged(PropertyNames.IsCorrespondencia);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="int")]
		public bool IsEntrega
		{
			get
			{
				return _isEntrega;
			}
			set 
			{
				if (_isEntrega != value)
				{
					_isEntrega = value;
					OnPropertyChanged(PropertyNames.IsEntrega);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="int")]
		public bool IsCobranca
		{
			get
			{
				return _isCobranca;
			}
			set 
			{
				if (_isCobranca != value)
				{
					_isCobranca = value;
					OnPropertyChanged(PropertyNames.IsCobranca);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="int")]
		public bool IsFaturamento
		{
			get
			{
				return _isFaturamento;
			}
			set 
			{
				if (_isFaturamento != value)
				{
					_isFaturamento = value;
					OnPropertyChanged(PropertyNames.IsFaturamento);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="int")]
		public bool IsSede
		{
			get
			{
				return _isSede;
			}
			set 
			{
				if (_isSede != value)
				{
					_isSede = value;
					OnPropertyChanged(PropertyNames.IsSede);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string InscricaoEstadual
		{
			get
			{
				return _inscricaoEstadual;
			}
			set 
			{
				if (_inscricaoEstadual != value)
				{
					_inscricaoEstadual = value;
					OnPropertyChanged(PropertyNames.InscricaoEstadual);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Roteiro
		{
			get
			{
				return _roteiro;
			}
			set 
			{
				if (_roteiro != value)
				{
					_roteiro = value;
					OnPropertyChanged(PropertyNames.Roteiro);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdMunicipio
		{
			get
			{
				return _idMunicipio;
			}
			set 
			{
				if (_idMunicipio != value)
				{
					_idMunicipio = value;
					OnPropertyChanged(PropertyNames.IdMunicipio);
				}
			}
		}


		/// <summary>
		/// Signature matches PropertyChangedEventHandler so it can be attached to another object's
		/// PropertyChanged event. Names other than IdEmpresa return at once.
		/// </summary>
		public void BOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName != "IdEmpresa")
				return;
			try
			{
				// Reflection reads IdEmpresa from any sender type that exposes it. If the property
				// is absent, GetProperty gives null and the call throws, and a non-int value fails
				// the cast. Both cases end in the empty catch, leaving IdEmpresa unchanged.
				// Example: the sender's IdEmpresa goes to 12 while this holds 3, so this becomes
				// 12 and notifies.
				IdEmpresa = (int)sender.GetType().GetProperty("IdEmpresa").GetValue(sender, null);
			}
			catch{}
		}

		#endregion
		#endregion
	}
}
