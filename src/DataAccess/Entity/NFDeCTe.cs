/*
 * Maps rows of the NFDeCTe table through LINQ to SQL. Each row holds identifying strings, an
 * emission date, decimal ICMS and total amounts, a weight and an optional DataPrevistaDeEntrega,
 * linked to a parent by IdCTe. Setters store a value and call SendPropertyChanged only when it
 * differs, using a comparison suited to each type. BOChanged, when subscribed to another object's
 * property-change event, copies that object's IdCTe into this entity.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;
using DataTransfer;
using DataTransfer.entity;
using System.Data.Linq;
using DataAccess.Factory.Sql;
using Constants;
using System.ComponentModel;

namespace DataAccess.Entity
{
	[Table(Name = "NFDeCTe")]
	public class NFDeCTeEntity : BasicEntity
	{
		private int _Id;
		private byte[] _TimeStamp;
		private int _IdCTe;
		private string _NumeroDoRomaneio;
		private string _NumeroDoPedido;
		private int _ModeloDaNF;
		private string _Serie;
		private string _Numero;
		private DateTime _DataDeEmissao;
		private decimal _ValorBcIcms;
		private decimal _ValorIcms;
		private decimal _ValorBcIcmsSt;
		private decimal _ValorIcmsSt;
		private decimal _ValorTotalDosProdutos;
		private decimal _ValorTotalDaNota;
		private string _CfopPredominante;
		private decimal _PesoTotalEmKg;
		private string _PinSuframa;
		private DateTime? _DataPrevistaDeEntrega;

		/// <summary>
		/// The database assigns Id on insert, and LINQ to SQL writes the generated value back
		/// through this setter after submitting.
		/// </summary>
		[Column(IsPrimaryKey = true, IsDbGenerated = true)]
		override public int Id
		{
			get { return _Id; }
			set
			{
				if (_Id != value)
				{
					_Id = value;
					SendPropertyChanged(nameof(Id));
				}
			}
		}

		/// <summary>
		/// Row-version column: LINQ to SQL includes it in update conditions for optimistic
		/// concurrency and refreshes it after each write. Object.Equals compares array references,
		/// so a fresh array with equal bytes still counts as a change.
		/// </summary>
		[Column(IsVersion = true)]
		override public byte[] TimeStamp
		{
			get { return _TimeStamp; }
			set
			{
				if (!Object.Equals(_TimeStamp, value))
				{
					_TimeStamp = value;
					SendPropertyChanged(nameof(TimeStamp));
				}
			}
		}
		
		[Column]
		public int IdCTe 
		{
			get { return _IdCTe; }
			set
			{
				if (_IdCTe != value)
				{
					_IdCTe = value;
					SendPropertyChanged(nameof(IdCTe));
				}
			}
		}
		
		[Column]
		public string NumeroDoRomaneio 
		{
			get { return _NumeroDoRomaneio; }
			set
			{
				if (string.Equals(_NumeroDoRomaneio, value) == false)
				{
					_NumeroDoRomaneio = value;
					SendPropertyChanged(nameof(NumeroDoRomaneio));
				}
			}
		}
		
		[Column]
		public string NumeroDoPedido 
		{
			get { return _NumeroDoPedido; }
			set
			{
				if (string.Equals(_NumeroDoPedido, value) == false)
				{
					_NumeroDoPedido = value;
					SendPropertyChanged(nameof(NumeroDoPedido));
				}
			}
		}
		
		/// <summary>
		/// Stored as smallint though exposed as int, so only values from -32768 to 32767 can be
		/// saved.
		/// </summary>
		[Column(DbType = "smallint")]
		public int ModeloDaNF 
		{
			get { return _ModeloDaNF; }
			set
			{
				if (_ModeloDaNF != value)
				{
					_ModeloDaNF = value;
					SendPropertyChanged(nameof(ModeloDaNF));
				}
			}
		}
		
		[Column]
		public string Serie 
		{
			get { return _Serie; }
			set
			{
				if (string.Equals(_Serie, value) == false)
				{
					_Serie = value;
					SendPropertyChanged(nameof(Serie));
				}
			}
		}
		
		[Column]
		public string Numero 
		{
			get { return _Numero; }
			set
			{
				if (string.Equals(_Numero, value) == false)
				{
					_Numero = value;
					SendPropertyChanged(nameof(Numero));
				}
			}
		}
		
		[Column]
		public DateTime DataDeEmissao 
		{
			get { return _DataDeEmissao; }
			set
			{
				// DateTime.Equals looks at ticks alone. A new value that differs only in Kind is
				// ignored, and the old Kind is kept.
				if (!DateTime.Equals(_DataDeEmissao, value))
				{
					_DataDeEmissao = value;
					SendPropertyChanged(nameof(DataDeEmissao));
				}
			}
		}
		
		[Column]
		public decimal ValorBcIcms 
		{
			get { return _ValorBcIcms; }
			set
			{
				// decimal.Equals ignores trailing zeros, so 10.5 and 10.50 are equal. The stored
				// scale stays as first set, and no notification goes out.
				if (!decimal.Equals(_ValorBcIcms, value))
				{
					_ValorBcIcms = value;
					SendPropertyChanged(nameof(ValorBcIcms));
				}
			}
		}
		
		[Column]
		public decimal ValorIcms 
		{
			get { return _ValorIcms; }
			set
			{
				if (!decimal.Equals(_ValorIcms, value))
				{
					_ValorIcms = value;
					SendPropertyChanged(nameof(ValorIcms));
				}
			}
		}
		
		[Column]
		public decimal ValorBcIcmsSt 
		{
			get { return _ValorBcIcmsSt; }
			set
			{
				if (!decimal.Equals(_ValorBcIcmsSt, value))
				{
					_ValorBcIcmsSt = value;
					SendPropertyChanged(nameof(ValorBcIcmsSt));
				}
			}
		}
		
		[Column]
		public decimal ValorIcmsSt 
		{
			get { return _ValorIcmsSt; }
			set
			{
				if (!decimal.Equals(_ValorIcmsSt, value))
				{
					_ValorIcmsSt = value;
					SendPropertyChanged(nameof(ValorIcmsSt));
				}
			}
		}
		
		[Column]
		public decimal ValorTotalDosProdutos 
		{
			get { return _ValorTotalDosProdutos; }
			set
			{
				if (!decimal.Equals(_ValorTotalDosProdutos, value))
				{
					_ValorTotalDosProdutos = value;
					SendPropertyChanged(nameof(ValorTotalDosProdutos));
				}
			}
		}
		
		[Column]
		public decimal ValorTotalDaNota 
		{
			get { return _ValorTotalDaNota; }
			set
			{
				if (!decimal.Equals(_ValorTotalDaNota, value))
				{
					_ValorTotalDaNota = value;
					SendPropertyChanged(nameof(ValorTotalDaNota));
				}
			}
		}
		
		[Column]
		public string CfopPredominante 
		{
			get { return _CfopPredominante; }
			set
			{
				if (string.Equals(_CfopPredominante, value) == false)
				{
					_CfopPredominante = value;
					SendPropertyChanged(nameof(CfopPredominante));
				}
			}
		}
		
		[Column]
		public decimal PesoTotalEmKg 
		{
			get { return _PesoTotalEmKg; }
			set
			{
				if (!decimal.Equals(_PesoTotalEmKg, value))
				{
					_PesoTotalEmKg = value;
					SendPropertyChanged(nameof(PesoTotalEmKg));
				}
			}
		}
		
		[Column]
		public string PinSuframa 
		{
			get { return _PinSuframa; }
			set
			{
				if (string.Equals(_PinSuframa, value) == false)
				{
					_PinSuframa = value;
					SendPropertyChanged(nameof(PinSuframa));
				}
			}
		}

		[Column]
		public DateTime? DataPrevistaDeEntrega 
		{
			get { return _DataPrevistaDeEntrega; }
			set
			{
				// Nullable.Equals treats two nulls as equal and null versus any date as different.
				// Clearing a set date therefore stores null and notifies.
				if (!Nullable.Equals(_DataPrevistaDeEntrega, value))
				{
					_DataPrevistaDeEntrega = value;
					SendPropertyChanged(nameof(DataPrevistaDeEntrega));
				}
			}
		}
		
		/// <summary>
		/// Matches the PropertyChangedEventHandler signature. A change to any property other than
		/// IdCTe returns at once.
		/// </summary>
		public void BOChanged(object sender, PropertyChangedEventArgs e) {
			if (e.PropertyName != nameof(IdCTe)) {
				return;
			} 
			
			// If the sender has no IdCTe, GetProperty returns null, and if the value is not
			// exactly an int, the unboxing cast fails. Either exception is caught, and IdCTe stays
			// unchanged. For example, with a sender value of 42 and a current value of 7, IdCTe
			// becomes 42 and announces the change.
			try {
				IdCTe = (int) sender.GetType().GetProperty(nameof(IdCTe)).GetValue(sender, null);
			} catch {
			}
		}
	}
}
