/*
 * Maps a row of TipoDeMovimentoDeRebanho for LINQ to SQL, with two string columns, Nome and
 * Natureza, next to the overridden Id and TimeStamp. Setters notify through OnPropertyChanged only
 * when the stored value actually changes.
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
	[Table(Name = "TipoDeMovimentoDeRebanho")]
	public class TipoDeMovimentoDeRebanhoEntity : BasicEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int id;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] timeStamp;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string nome;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string natureza;

		/// <summary>
		/// The database assigns this key on insert, so an unsaved instance keeps the default 0
		/// unless it is set.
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
				if (!string.Equals(nome, value, StringComparison.Ordinal))
				{
					nome = value;
					OnPropertyChanged(PropertyNames.Nome);
				}
			}
		}

		[Column]
		public string Natureza
		{
			get
			{
				return natureza;
			}
			set
			{
				// Natureza is compared ordinally, so values that differ only in letter case count
				// as different and notify.
				if (!string.Equals(natureza, value, StringComparison.Ordinal))
				{
					natureza = value;
					OnPropertyChanged(PropertyNames.Natureza);
				}
			}
		}
	}
}
