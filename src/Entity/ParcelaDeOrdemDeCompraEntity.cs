/*
 * Maps a row of ParcelaDeOrdemDeCompra for LINQ to SQL, with setters that call OnPropertyChanged
 * only on an actual change. BOChanged is shaped as a PropertyChanged handler and keeps
 * IdOrdemDeCompra in step with another object. When that object reports a change named "IdOrdem",
 * the handler reads its IdOrdem property by reflection and assigns the value through the
 * IdOrdemDeCompra setter.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Xml.Serialization;
using DataAccess.Entity;
using Domain.entity;
using Infra;

namespace DataAccess.Entity
{
	[Table(Name = "ParcelaDeOrdemDeCompra")]
	public class ParcelaDeOrdemDeCompraEntity : BasicEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int id;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] timeStamp;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int idOrdemDeCompra;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int numeroParcela;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime dataVencimento;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal valor;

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
				// object.Equals on two arrays compares references, so a new array with identical
				// bytes still counts as a change.
				if (!object.Equals(timeStamp, value))
				{
					timeStamp = value;
					OnPropertyChanged(PropertyNames.TimeStamp);
				}
			}
		}

		[Column]
		public int IdOrdemDeCompra
		{
			get
			{
				return idOrdemDeCompra;
			}
			set
			{
				if (idOrdemDeCompra != value)
				{
					idOrdemDeCompra = value;
					OnPropertyChanged(PropertyNames.IdOrdemDeCompra);
				}
			}
		}

		[Column]
		public int NumeroParcela
		{
			get
			{
				return numeroParcela;
			}
			set
			{
				if (numeroParcela != value)
				{
					numeroParcela = value;
					OnPropertyChanged(PropertyNames.NumeroParcela);
				}
			}
		}

		[Column]
		public DateTime DataVencimento
		{
			get
			{
				return dataVencimento;
			}
			set
			{
				if (!DateTime.Equals(dataVencimento, value))
				{
					dataVencimento = value;
					OnPropertyChanged(PropertyNames.DataVencimento);
				}
			}
		}

		[Column]
		public decimal Valor
		{
			get
			{
				return valor;
			}
			set
			{
				// Decimal equality compares numeric value, so 10.0m replacing 10.00m is treated as
				// unchanged.
				if (valor != value)
				{
					valor = value;
					OnPropertyChanged(PropertyNames.Valor);
				}
			}
		}

		public void BOChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				if (e.PropertyName == "IdOrdem")
				{
					// The boxed value must be exactly an int. A null sender or value, a missing
					// IdOrdem property, or a long value all throw, and the empty catch then leaves
					// IdOrdemDeCompra as it was.
					IdOrdemDeCompra = (int)sender.GetType().GetProperty("IdOrdem").GetValue(sender, null);
				}
			}
			catch
			{
			}
		}
	}
}
