/*
 * Maps rows of the QuantidadeDeCargaDeCTe table through LINQ to SQL, each holding
 * CodigoDaUnidadeDeMedida, TipoDaMedida, Quantidade and ValorAverbado, linked to a parent by
 * IdCTe. Setters store the value and call SendPropertyChanged only when it actually changes.
 * BOChanged can be attached to another object's property-change event so that IdCTe tracks that
 * object's IdCTe.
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
	[Table(Name = "QuantidadeDeCargaDeCTe")]
	public class QuantidadeDeCargaDeCTeEntity : BasicEntity
	{
		private int _Id;
		private byte[] _TimeStamp;
		private int _IdCTe;
		private int _CodigoDaUnidadeDeMedida;
		private string _TipoDaMedida;
		private decimal _Quantidade;
		private decimal _ValorAverbado;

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
		public int CodigoDaUnidadeDeMedida 
		{
			get { return _CodigoDaUnidadeDeMedida; }
			set
			{
				// Compared as plain ints with no range check here, so any code, including zero or
				// a negative number, is stored.
				if (_CodigoDaUnidadeDeMedida != value)
				{
					_CodigoDaUnidadeDeMedida = value;
					SendPropertyChanged(nameof(CodigoDaUnidadeDeMedida));
				}
			}
		}
		
		[Column]
		public string TipoDaMedida 
		{
			get { return _TipoDaMedida; }
			set
			{
				if (string.Equals(_TipoDaMedida, value) == false)
				{
					_TipoDaMedida = value;
					SendPropertyChanged(nameof(TipoDaMedida));
				}
			}
		}
		
		[Column]
		public decimal Quantidade 
		{
			get { return _Quantidade; }
			set
			{
				// decimal.Equals ignores scale, so setting 2.500 over a stored 2.5 changes nothing
				// and sends no notification.
				if (!decimal.Equals(_Quantidade, value))
				{
					_Quantidade = value;
					SendPropertyChanged(nameof(Quantidade));
				}
			}
		}
		
		[Column]
		public decimal ValorAverbado 
		{
			get { return _ValorAverbado; }
			set
			{
				if (!decimal.Equals(_ValorAverbado, value))
				{
					_ValorAverbado = value;
					SendPropertyChanged(nameof(ValorAverbado));
				}
			}
		}

		public void BOChanged(object sender, PropertyChangedEventArgs e) {
			if (e.PropertyName != nameof(IdCTe)) {
				return;
			} 
			
			// Reflection failures, such as a sender without IdCTe or a value that is not an int,
			// are caught and leave IdCTe as it was.
			try {
				IdCTe = (int) sender.GetType().GetProperty(nameof(IdCTe)).GetValue(sender, null);
			} catch {
			}
		}
	}
}
