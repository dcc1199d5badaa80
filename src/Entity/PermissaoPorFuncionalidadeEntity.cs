/*
 * Maps a row of PermissaoPorFuncionalidade to an object for LINQ to SQL, holding three integer
 * columns: IdPerfil, IdElementoDeInterface and IdVersao. Each setter calls OnPropertyChanged only
 * when the new value differs from the stored one.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Xml.Serialization;
using DataAccess.Entity;
using Domain.entity;
using Infra;

namespace DataAccess.Entity
{
	[Table(Name = "PermissaoPorFuncionalidade")]
	public class PermissaoPorFuncionalidadeEntity : BasicEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int id;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] timeStamp;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int idPerfil;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int idElementoDeInterface;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int idVersao;

		/// <summary>
		/// The database generates this key on insert, and LINQ to SQL reads it back after the
		/// insert.
		/// </summary>
		[Column(IsPrimaryKey = true, IsDbGenerated = true)]
		public override int Id
		{
			get
			{
				return id;
			}
			set
			{
				if (id != value)
				{
					id = value;
					OnPropertyChanged(PropertyNames.Id);
				}
			}
		}

		/// <summary>
		/// This is the version column LINQ to SQL uses to detect concurrent edits of the same row.
		/// </summary>
		[Column(IsVersion = true)]
		public override byte[] TimeStamp
		{
			get
			{
				return timeStamp;
			}
			set
			{
				if (!object.Equals(timeStamp, value))
				{
					timeStamp = value;
					OnPropertyChanged(PropertyNames.TimeStamp);
				}
			}
		}

		[Column]
		public int IdPerfil
		{
			get
			{
				return idPerfil;
			}
			set
			{
				// This is a plain int comparison, so assigning 0 to a fresh instance, whose
				// default is already 0, raises no notification.
				if (idPerfil != value)
				{
					idPerfil = value;
					OnPropertyChanged(PropertyNames.IdPerfil);
				}
			}
		}

		[Column]
		public int IdElementoDeInterface
		{
			get
			{
				return idElementoDeInterface;
			}
			set
			{
				if (idElementoDeInterface != value)
				{
					idElementoDeInterface = value;
					OnPropertyChanged(PropertyNames.IdElementoDeInterface);
				}
			}
		}

		[Column]
		public int IdVersao
		{
			get
			{
				return idVersao;
			}
			set
			{
				if (idVersao != value)
				{
					idVersao = value;
					OnPropertyChanged(PropertyNames.IdVersao);
				}
			}
		}
	}
}
