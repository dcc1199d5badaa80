/*
 * Maps a row of the Pluviometro table for LINQ to SQL: a Nome, an IdFazenda key and an Ativo flag,
 * alongside the overridden Id and TimeStamp. Setters notify through OnPropertyChanged only when
 * the value actually changes.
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
	[Table(Name = "Pluviometro")]
	public class PluviometroEntity : BasicEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int id;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] timeStamp;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string nome;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int idFazenda;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool ativo;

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
				if (!object.Equals(timeStamp, value))
				{
					timeStamp = value;
					OnPropertyChanged(PropertyNames.TimeStamp);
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
				// The comparison is ordinal, so it is case-sensitive and null-aware. Changing "A"
				// to "a" notifies, null to null does not, and null to an empty string does.
				if (!string.Equals(nome, value, StringComparison.Ordinal))
				{
					nome = value;
					OnPropertyChanged(PropertyNames.Nome);
				}
			}
		}

		[Column]
		public int IdFazenda
		{
			get
			{
				return idFazenda;
			}
			set
			{
				if (idFazenda != value)
				{
					idFazenda = value;
					OnPropertyChanged(PropertyNames.IdFazenda);
				}
			}
		}

		/// <summary>
		/// Ativo is kept in a smallint column, and LINQ to SQL converts the bool to and from that
		/// number.
		/// </summary>
		[Column(DbType = "smallint")]
		public bool Ativo
		{
			get
			{
				return ativo;
			}
			set
			{
				if (ativo != value)
				{
					ativo = value;
					OnPropertyChanged(PropertyNames.Ativo);
				}
			}
		}
	}
}
