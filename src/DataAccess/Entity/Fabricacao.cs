/*
 * Maps rows of the Fabricacao table through LINQ to SQL, each holding Data, IdProduto,
 * IdLocalDeArmazenagemDoProduto, NumeroDoLoteDoProduto, QuantidadeDeProduto and NumeroProducao.
 * The database generates Id, and LINQ to SQL writes it back after insert. TimeStamp is the version
 * column used for optimistic concurrency on update. Each setter stores the value and calls
 * SendPropertyChanged only when it differs from the current one, so reassigning an equal value
 * raises nothing.
 */
using System;
using System.Data.Linq.Mapping;
using Domain.entity;
using DataTransfer;
using DataTransfer.entity;
using System.Data.Linq;
using DataAccess.Factory.Sql;
using Constants;

namespace DataAccess.Entity
{
	[Table(Name = "Fabricacao")]
	public class FabricacaoEntity : BasicEntity
	{
		private int _Id;
		private byte[] _TimeStamp;
		private DateTime _Data;
		private int _IdProduto;
		private int _IdLocalDeArmazenagemDoProduto;
		private string _NumeroDoLoteDoProduto;
		private decimal _QuantidadeDeProduto;
		private string _NumeroProducao;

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
				// Object.Equals on arrays compares references. A new array holding the same bytes
				// still counts as a change, so it is stored and announced.
				if (!Object.Equals(_TimeStamp, value))
				{
					_TimeStamp = value;
					SendPropertyChanged(nameof(TimeStamp));
				}
			}
		}
		
		[Column]
		public DateTime Data 
		{
			get { return _Data; }
			set
			{
				// DateTime.Equals compares ticks only. A value that differs from the stored one
				// only in Kind is therefore not stored, and the old Kind is kept.
				if (!DateTime.Equals(_Data, value))
				{
					_Data = value;
					SendPropertyChanged(nameof(Data));
				}
			}
		}
		
		[Column]
		public int IdProduto 
		{
			get { return _IdProduto; }
			set
			{
				if (_IdProduto != value)
				{
					_IdProduto = value;
					SendPropertyChanged(nameof(IdProduto));
				}
			}
		}
		
		[Column]
		public int IdLocalDeArmazenagemDoProduto 
		{
			get { return _IdLocalDeArmazenagemDoProduto; }
			set
			{
				if (_IdLocalDeArmazenagemDoProduto != value)
				{
					_IdLocalDeArmazenagemDoProduto = value;
					SendPropertyChanged(nameof(IdLocalDeArmazenagemDoProduto));
				}
			}
		}
		
		[Column]
		public string NumeroDoLoteDoProduto 
		{
			get { return _NumeroDoLoteDoProduto; }
			set
			{
				if (string.Equals(_NumeroDoLoteDoProduto, value) == false)
				{
					_NumeroDoLoteDoProduto = value;
					SendPropertyChanged(nameof(NumeroDoLoteDoProduto));
				}
			}
		}
		
		[Column]
		public decimal QuantidadeDeProduto 
		{
			get { return _QuantidadeDeProduto; }
			set
			{
				if (!decimal.Equals(_QuantidadeDeProduto, value))
				{
					_QuantidadeDeProduto = value;
					SendPropertyChanged(nameof(QuantidadeDeProduto));
				}
			}
		}
		
		[Column]
		public string NumeroProducao 
		{
			get { return _NumeroProducao; }
			set
			{
				if (string.Equals(_NumeroProducao, value) == false)
				{
					_NumeroProducao = value;
					SendPropertyChanged(nameof(NumeroProducao));
				}
			}
		}
	}
}
