/*
 * Maps one row of the PermissaoDeAcessoAEmpresa table for LINQ to SQL. The row pairs a company key
 * with a user key, plus the generated key and a version stamp. Each setter calls OnPropertyChanged
 * from BasicEntity only when the value differs.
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
	[Table(Name="PermissaoDeAcessoAEmpresa")]	
	public class PermissaoDeAcessoAEmpresaEntity : BasicEntity
	{
		#region Private Fields

		#region Chaves Privadas

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _id;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _timeStamp;

		#endregion

		#region Atributos Privados

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _idEmpresa;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _idUsuario;

		#endregion



		#endregion

		#region Public Properties

		#region Chaves Públicas

		/// <summary>
		/// Database-generated key, read back by LINQ to SQL after insert.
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
		/// Version stamp used by LINQ to SQL to detect concurrent changes on update and delete.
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
		/// Plain int keys: an unset instance holds 0 for both IdEmpresa and IdUsuario. Setting the
		/// same number again raises no event.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdEmpresa
		{
			get
			{
				return _idEmpresa;
			}
			set 
			{
				if (_idEmpresa != value)
				{
					_idEmpresa = value;
					OnPropertyChanged(PropertyNames.IdEmpresa);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdUsuario
		{
			get
			{
				return _idUsuario;
			}
			set 
			{
				if (_idUsuario != value)
				{
					_idUsuario = value;
					OnPropertyChanged(PropertyNames.IdUsuario);
				}
			}
		}

		#endregion
		#endregion
	}
}
