/*
 * Maps a row of RetencaoEmNotaFiscalDeFornecedor for LINQ to SQL: an IdNota key, NomeDoImposto,
 * Percentagem and Valor, each stored as set, with no value derived from another. BOChanged lets
 * this row follow another object. When that object reports a change named IdNota, its IdNota value
 * is copied here through the IdNota setter.
 */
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
	[Table(Name = "RetencaoEmNotaFiscalDeFornecedor")]
	public class RetencaoEmNotaFiscalDeFornecedorEntity : BasicEntity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int id;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] timeStamp;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int idNota;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string nomeDoImposto;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal percentagem;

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
				if (!object.Equals(timeStamp, value))
				{
					timeStamp = value;
					OnPropertyChanged(PropertyNames.TimeStamp);
				}
			}
		}

		[Column]
		public int IdNota
		{
			get
			{
				return idNota;
			}
			set
			{
				if (idNota != value)
				{
					idNota = value;
					OnPropertyChanged(PropertyNames.IdNota);
				}
			}
		}

		[Column]
		public string NomeDoImposto
		{
			get
			{
				return nomeDoImposto;
			}
			set
			{
				if (!string.Equals(nomeDoImposto, value, System.StringComparison.Ordinal))
				{
					nomeDoImposto = value;
					OnPropertyChanged(PropertyNames.NomeDoImposto);
				}
			}
		}

		[Column]
		public decimal Percentagem
		{
			get
			{
				return percentagem;
			}
			set
			{
				// Decimal equality compares numeric value, so 5m replacing 5.00m does not notify.
				if (percentagem != value)
				{
					percentagem = value;
					OnPropertyChanged(PropertyNames.Percentagem);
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
				if (valor != value)
				{
					valor = value;
					OnPropertyChanged(PropertyNames.Valor);
				}
			}
		}

		public void BOChanged(object sender, PropertyChangedEventArgs e)
		{
			// The handler reads the sender property named by the event, which after this test is
			// always IdNota.
			if (e.PropertyName == "IdNota")
			{
				try
				{
					// If the sender lacks IdNota, is null, or returns something other than a boxed
					// int, the exception is swallowed and IdNota keeps its old value.
					IdNota = (int)sender.GetType().GetProperty(e.PropertyName).GetValue(sender, null);
				}
				catch
				{
				}
			}
		}
	}
}
