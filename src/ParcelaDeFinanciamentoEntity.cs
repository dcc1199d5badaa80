/*
 * Maps one row of the ParcelaDeFinanciamento table for LINQ to SQL. The columns are a contract
 * key, a sequence number, a due date, a day count, and decimal rate and value columns, each behind
 * a private field. Setters call OnPropertyChanged from BasicEntity only when the value really
 * changes. BOChanged lets this entity track another object's IdContrato: attached to that object's
 * PropertyChanged event, it copies each IdContrato change here, which then raises this entity's
 * own notification.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Data;
using System.Reflection;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Xml.Serialization;
using Domain.entity;
using Infra;
using Constants;
using Constants.Enums;
using DataTransfer;
using DataTransfer.Extension;
using DataTransfer.Attribute;
using DataAccess.Entity;


namespace DataAccess.Entity {
	[Table(Name="ParcelaDeFinanciamento")]	
	public class ParcelaDeFinanciamentoEntity : BasicEntity
	{
		#region Private Fields

		#region Chaves Privadas

		/// <summary>
		/// Debugger-hidden backing fields, so the debugger shows the mapped properties only.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _id;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _timeStamp;

		#endregion

		#region Atributos Privados

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _idContrato;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _sequencia;
		/// <summary>
		/// Non-nullable, so the mapped column always receives a date from this side. An unset
		/// instance carries DateTime.MinValue.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.DateTime _dataDeVencimento;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _diasTranscorridos;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _percentagemDeJuros;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _valorDosJuros;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _valorDosJurosAPagar;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _valorDaAmortizacao;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _valorDaPrestacao;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _valorDoSaldoDevedor;

		#endregion



		#endregion

		#region Public Properties

		#region Chaves Públicas

		/// <summary>
		/// Key filled by the database on insert and read back by LINQ to SQL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
		public override int Id
		{
			get
			{
				return _id;
			}
			set 
			{
				if (_id != value)
				{
					_id = value;
					OnPropertyChanged(PropertyNames.Id);
				}
			}
		}

		/// <summary>
		/// Concurrency version column, compared on update and delete to detect rows changed by
		/// someone else.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
		public override byte[] TimeStamp
		{
			get
			{
				return _timeStamp;
			}
			set 
			{
				// Array comparison is by reference, so a new array with equal bytes still triggers
				// the notification.
				if (!Object.Equals(_timeStamp, value))
				{
					_timeStamp = value;
					OnPropertyChanged(PropertyNames.TimeStamp);
				}
			}
		}

		#endregion

		#region Propriedades

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdContrato
		{
			get
			{
				return _idContrato;
			}
			set 
			{
				if (_idContrato != value)
				{
					_idContrato = value;
					OnPropertyChanged(PropertyNames.IdContrato);
				}
			}
		}

		/// <summary>
		/// The database column is smallint while the property is int. Values outside -32768 to
		/// 32767 fit the property but not the column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
		public int Sequencia
		{
			get
			{
				return _sequencia;
			}
			set 
			{
				if (_sequencia != value)
				{
					_sequencia = value;
					OnPropertyChanged(PropertyNames.Sequencia);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public DateTime DataDeVencimento
		{
			get
			{
				return _dataDeVencimento;
			}
			set 
			{
				if (_dataDeVencimento != value)
				{
					_dataDeVencimento = value;
					OnPropertyChanged(PropertyNames.DataDeVencimento);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int DiasTranscorridos
		{
			get
			{
				return _diasTranscorridos;
			}
			set 
			{
				if (_diasTranscorridos != value)
				{
					_diasTranscorridos = value;
					OnPropertyChanged(PropertyNames.DiasTranscorridos);
				}
			}
		}

		/// <summary>
		/// Decimal inequality compares numeric value, so 1.0m and 1.00m are equal. Setting one over
		/// the other neither changes the stored scale nor notifies.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal PercentagemDeJuros
		{
			get
			{
				return _percentagemDeJuros;
			}
			set 
			{
				if (_percentagemDeJuros != value)
				{
					_percentagemDeJuros = value;
					OnPropertyChanged(PropertyNames.PercentagemDeJuros);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ValorDosJuros
		{
			get
			{
				return _valorDosJuros;
			}
			set 
			{
				if (_valorDosJuros != value)
				{
					_valorDosJuros = value;
					OnPropertyChanged(PropertyNames.ValorDosJuros);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ValorDosJurosAPagar
		{
			get
			{
				return _valorDosJurosAPagar;
			}
			set 
			{
				if (_valorDosJurosAPagar != value)
				{
					_valorDosJurosAPagar = value;
					OnPropertyChanged(PropertyNames.ValorDosJurosAPagar);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ValorDaAmortizacao
		{
			get
			{
				return _valorDaAmortizacao;
			}
			set 
			{
				if (_valorDaAmortizacao != value)
				{
					_valorDaAmortizacao = value;
					OnPropertyChanged(PropertyNames.ValorDaAmortizacao);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ValorDaPrestacao
		{
			get
			{
				return _valorDaPrestacao;
			}
			set 
			{
				if (_valorDaPrestacao != value)
				{
					_valorDaPrestacao = value;
					OnPropertyChanged(PropertyNames.ValorDaPrestacao);
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal ValorDoSaldoDevedor
		{
			get
			{
				return _valorDoSaldoDevedor;
			}
			set 
			{
				if (_valorDoSaldoDevedor != value)
				{
					_valorDoSaldoDevedor = value;
					OnPropertyChanged(PropertyNames.ValorDoSaldoDevedor);
				}
			}
		}


		/// <summary>
		/// Handler with the PropertyChangedEventHandler signature. It reacts only when the sender
		/// reports IdContrato.
		/// </summary>
		public void BOChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName != "IdContrato")
				return;
			try
			{
				// Reads IdContrato by reflection, so any sender type with that property can drive
				// this entity. A missing property or a non-int value throws, the empty catch
				// absorbs it, and IdContrato stays as it was. Example: the sender moves to 40
				// while this holds 39, so this becomes 40 and raises its own event.
				IdContrato = (int)sender.GetType().GetProperty("IdContrato").GetValue(sender, null);
			}
			catch{}
		}

		#endregion
		#endregion
	}
}
