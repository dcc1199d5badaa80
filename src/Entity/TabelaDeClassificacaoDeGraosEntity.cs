/*
 * Maps a row of TabelaDeClassificacaoDeGraos for LINQ to SQL, holding an IdCultura key, a Nome and
 * an Ativa flag beside the overridden Id and TimeStamp. Each setter skips OnPropertyChanged when
 * the value is unchanged.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Xml.Serialization;
using DataAccess.Entity;
using Domain.entity;
using Infra;

namespace DataAccess.Entity
{
	[Table(Name = "TabelaDeClassificacaoDeGraos")]
	public class TabelaDeClassificacaoDeGraosEntity : BasicEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int id;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] timeStamp;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int idCultura;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string nome;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool ativa;

		/// <summary>
		/// IsDbGenerated means this key comes from the database on insert, not from the caller.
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

		[Column(IsVersion = true)]
		public override byte[] TimeStamp
		{
			get
			{
				return timeStamp;
			}
			set
			{
				// object.Equals on byte arrays compares references, so a newly loaded array with
				// identical bytes still notifies.
				if (!object.Equals(timeStamp, value))
				{
					timeStamp = value;
					OnPropertyChanged(PropertyNames.TimeStamp);
				}
			}
		}

		[Column]
		public int IdCultura
		{
			get
			{
				return idCultura;
			}
			set
			{
				if (idCultura != value)
				{
					idCultura = value;
					OnPropertyChanged(PropertyNames.IdCultura);
				}
			}
		}

		[Column]
		public string Nome
		{
			get
			{
				return nome;
			}
			set
			{
				if (!string.Equals(nome, value, StringComparison.Ordinal))
				{
					nome = value;
					OnPropertyChanged(PropertyNames.Nome);
				}
			}
		}

		/// <summary>
		/// Ativa maps to a smallint column, and LINQ to SQL converts the bool to and from that
		/// number.
		/// </summary>
		[Column(DbType = "smallint")]
		public bool Ativa
		{
			get
			{
				return ativa;
			}
			set
			{
				if (ativa != value)
				{
					ativa = value;
					OnPropertyChanged(PropertyNames.Ativa);
				}
			}
		}
	}
}
