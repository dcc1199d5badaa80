/*
 * Maps one row of the ServicoISS table for LINQ to SQL: a service described by a code, a
 * description, a CNAE code and a municipal code, all held as strings. Each setter keeps the value
 * in a private field and calls SendPropertyChanged only when the new value differs, using ordinal
 * string comparison for the text columns. The Id and TimeStamp overrides carry the key and version
 * mapping that LINQ to SQL uses to insert, update and check this row.
 */
using Domain.entity;
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="ServicoISS")]
	public class ServicoISSEntity : BasicEntity
	{
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _Id;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _Codigo;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _Descricao;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _CodigoCnae;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _CodigoMunicipal;
		
		/// <summary>
		/// Key assigned by the database on insert and copied back by LINQ to SQL after submit; 0 on
		/// a new instance.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
		public override int Id
		{
			get { return this._Id; }
			set
			{
				if ((this._Id != value))
				{
					this._Id = value;
                    this.SendPropertyChanged(nameof(Id));
				}
			}
		}
		
		/// <summary>
		/// Row-version column for optimistic concurrency; the setter treats a new array as a change
		/// even when its bytes match.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
		public override byte[] TimeStamp
		{
			get { return this._TimeStamp; }
			set
			{
				if ((object.Equals(this._TimeStamp, value) == false))
				{
					this._TimeStamp = value;
                    this.SendPropertyChanged(nameof(TimeStamp));
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string Codigo
		{
			get { return this._Codigo; }
			set
			{
				// Codes are compared ordinally and case-sensitively, so "01.01" and "0101" or a
				// case change both count as new values.
				if ((string.Equals(this._Codigo, value) == false))
				{
					this._Codigo = value;
                    this.SendPropertyChanged("Codigo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string Descricao
		{
			get { return this._Descricao; }
			set
			{
				if ((string.Equals(this._Descricao, value) == false))
				{
					this._Descricao = value;
                    this.SendPropertyChanged("Descricao");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string CodigoCnae
		{
			get { return this._CodigoCnae; }
			set
			{
				if ((string.Equals(this._CodigoCnae, value) == false))
				{
					this._CodigoCnae = value;
                    this.SendPropertyChanged("CodigoCnae");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string CodigoMunicipal
		{
			get { return this._CodigoMunicipal; }
			set
			{
				// A null and an empty string are distinct here: switching from null to "" raises a
				// notification.
				if ((string.Equals(this._CodigoMunicipal, value) == false))
				{
					this._CodigoMunicipal = value;
                    this.SendPropertyChanged("CodigoMunicipal");
				}
			}
		}
	}
}
