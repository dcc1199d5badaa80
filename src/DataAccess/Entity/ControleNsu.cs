/*
 * Maps rows of the ControleNsu table through LINQ to SQL, pairing a CnpjCpfDestinatario with its
 * UltimoNsu, both kept as strings. The database fills Id on insert, and TimeStamp is the
 * row-version column that LINQ to SQL checks on update. Each setter calls SendPropertyChanged only
 * when the new value differs.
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
	[Table(Name = "ControleNsu")]
	public class ControleNsuEntity : BasicEntity
	{
		private int _Id;
		private byte[] _TimeStamp;
		private string _CnpjCpfDestinatario;
		private string _UltimoNsu;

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
		public string CnpjCpfDestinatario 
		{
			get { return _CnpjCpfDestinatario; }
			set
			{
				if (string.Equals(_CnpjCpfDestinatario, value) == false)
				{
					_CnpjCpfDestinatario = value;
					SendPropertyChanged(nameof(CnpjCpfDestinatario));
				}
			}
		}
		
		[Column]
		public string UltimoNsu 
		{
			get { return _UltimoNsu; }
			// Compared as ordinal strings, so "0010" and "10" count as different values, and each
			// is stored exactly as given.
			set
			{
				if (string.Equals(_UltimoNsu, value) == false)
				{
					_UltimoNsu = value;
					SendPropertyChanged(nameof(UltimoNsu));
				}
			}
		}
	}
}
