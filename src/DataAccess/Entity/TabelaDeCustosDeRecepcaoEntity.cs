/*
 * Maps one row of the TabelaDeCustosDeRecepcao table for LINQ to SQL: a named cost table tied to a
 * stock item and flagged as active or not. Setters store into private fields and call
 * SendPropertyChanged only on an actual change.
 */
using Domain.entity;
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="TabelaDeCustosDeRecepcao")]
	public class TabelaDeCustosDeRecepcaoEntity : BasicEntity
	{
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _Id;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _IdItemDeEstoque;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _Nome;
		
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _Ativa;
		
		/// <summary>
		/// Database-generated key that LINQ to SQL fills in after insert; 0 before then.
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
		/// Version column LINQ to SQL checks on update and delete; compared by array reference in
		/// the setter.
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
		public int IdItemDeEstoque
		{
			get { return this._IdItemDeEstoque; }
			set
			{
				if ((this._IdItemDeEstoque != value))
				{
					this._IdItemDeEstoque = value;
                    this.SendPropertyChanged("IdItemDeEstoque");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute]
		public string Nome
		{
			get { return this._Nome; }
			set
			{
				// Ordinal comparison, so renaming only the letter case still notifies.
				if ((string.Equals(this._Nome, value) == false))
				{
					this._Nome = value;
                    this.SendPropertyChanged("Nome");
				}
			}
		}
		
		/// <summary>
		/// The property is bool while the column's declared database type is smallint, so the
		/// stored column is numeric even though code works with true and false.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
		public bool Ativa
		{
			get { return this._Ativa; }
			set
			{
				if ((this._Ativa != value))
				{
					this._Ativa = value;
                    this.SendPropertyChanged("Ativa");
				}
			}
		}
	}
}
