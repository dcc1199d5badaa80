/*
 * Maps one row of the RequisicaoDeCompra table to an object for LINQ to SQL, with each column
 * exposed as a property over a private field. Every setter compares the incoming value with the
 * stored one. It calls the inherited OnPropertyChanged with the matching PropertyNames entry only
 * when they differ, so assigning an equal value raises nothing. Id and TimeStamp override members
 * of BasicEntity, and the rest are plain mapped columns.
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
	[Table(Name = "RequisicaoDeCompra")]
	public class RequisicaoDeCompraEntity : BasicEntity
	{
		/// <summary>
		/// Backing fields are hidden from the debugger's variable view, so only the mapped
		/// properties appear when an instance is inspected.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int id;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] timeStamp;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? idCentroDeCusto;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime data;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string titulo;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string situacaoDaRequisicao;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int idUsuario;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int idEmpresa;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string nomeDoSolicitante;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool isCompraEncerradaManualmente;

		/// <summary>
		/// The database assigns this key on insert, so an unsaved instance holds the default 0
		/// unless set.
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
		/// As the version column, TimeStamp is what LINQ to SQL checks for optimistic concurrency
		/// on update and delete.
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
		public int? IdCentroDeCusto
		{
			get
			{
				return idCentroDeCusto;
			}
			set
			{
				// Nullable values are compared boxed, so null against null and 5 against 5 count
				// as equal. Only a real change, or a switch between null and a number, notifies.
				if (!object.Equals(idCentroDeCusto, value))
				{
					idCentroDeCusto = value;
					OnPropertyChanged(PropertyNames.IdCentroDeCusto);
				}
			}
		}

		[Column]
		public DateTime Data
		{
			get
			{
				return data;
			}
			set
			{
				// DateTime equality compares ticks only, so the same instant tagged with a
				// different Kind counts as unchanged.
				if (!DateTime.Equals(data, value))
				{
					data = value;
					OnPropertyChanged(PropertyNames.Data);
				}
			}
		}

		[Column]
		public string Titulo
		{
			get
			{
				return titulo;
			}
			set
			{
				if (!string.Equals(titulo, value, StringComparison.Ordinal))
				{
					titulo = value;
					OnPropertyChanged(PropertyNames.Titulo);
				}
			}
		}

		[Column]
		public string SituacaoDaRequisicao
		{
			get
			{
				return situacaoDaRequisicao;
			}
			set
			{
				if (!string.Equals(situacaoDaRequisicao, value, StringComparison.Ordinal))
				{
					situacaoDaRequisicao = value;
					OnPropertyChanged(PropertyNames.SituacaoDaRequisicao);
				}
			}
		}

		[Column]
		public int IdUsuario
		{
			get
			{
				return idUsuario;
			}
			set
			{
				if (idUsuario != value)
				{
					idUsuario = value;
					OnPropertyChanged(PropertyNames.IdUsuario);
				}
			}
		}

		[Column]
		public int IdEmpresa
		{
			get
			{
				return idEmpresa;
			}
			set
			{
				if (idEmpresa != value)
				{
					idEmpresa = value;
					OnPropertyChanged(PropertyNames.IdEmpresa);
				}
			}
		}

		[Column]
		public string NomeDoSolicitante
		{
			get
			{
				return nomeDoSolicitante;
			}
			set
			{
				if (!string.Equals(nomeDoSolicitante, value, StringComparison.Ordinal))
				{
					nomeDoSolicitante = value;
					OnPropertyChanged(PropertyNames.NomeDoSolicitante);
				}
			}
		}

		/// <summary>
		/// The bool is stored in a Smallint column rather than a bit, and LINQ to SQL converts it
		/// to and from that number.
		/// </summary>
		[Column(DbType = "Smallint")]
		public bool IsCompraEncerradaManualmente
		{
			get
			{
				return isCompraEncerradaManualmente;
			}
			set
			{
				if (isCompraEncerradaManualmente != value)
				{
					isCompraEncerradaManualmente = value;
					OnPropertyChanged(PropertyNames.IsCompraEncerradaManualmente);
				}
			}
		}
	}
}
