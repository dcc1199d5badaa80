/*
 * Maps rows of the ComponenteDeValorDeCTe table to objects through LINQ to SQL attributes, each
 * row a Nome and decimal Valor linked to a parent by IdCTe. Each setter stores the new value and
 * calls SendPropertyChanged only when it differs from the current one. BOChanged copies IdCTe from
 * another object whenever that object reports an IdCTe change.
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
	[Table(Name = "ComponenteDeValorDeCTe")]
	public class ComponenteDeValorDeCTeEntity : BasicEntity
	{
		private int _Id;
		private byte[] _TimeStamp;
		private int _IdCTe;
		private string _Nome;
		private decimal _Valor;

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
		public string Nome 
		{
			get { return _Nome; }
			set
			{
				if (string.Equals(_Nome, value) == false)
				{
					_Nome = value;
					SendPropertyChanged(nameof(Nome));
				}
			}
		}
		
		[Column]
		public decimal Valor 
		{
			get { return _Valor; }
			set
			{
				if (!decimal.Equals(_Valor, value))
				{
					_Valor = value;
					SendPropertyChanged(nameof(Valor));
				}
			}
		}

		/// <summary>
		/// Reads the sender's IdCTe by reflection. If the sender has no such property or its value
		/// is not an int, the exception is swallowed and IdCTe stays as it was.
		/// </summary>
		public void BOChanged(object sender, PropertyChangedEventArgs e) {
			if (e.PropertyName != nameof(IdCTe)) {
				return;
			} 
			
			try {
				IdCTe = (int) sender.GetType().GetProperty(nameof(IdCTe)).GetValue(sender, null);
			} catch {
			}
		}
	}
}
