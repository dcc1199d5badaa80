/*
 * Maps the Perfil table to a LINQ to SQL entity with only a generated Id, a rowversion TimeStamp
 * and a Nome. Each setter calls SendPropertyChanging only when the stored value changes.
 */
using Domain.entity;

using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="Perfil")]
	public class PerfilEntity : BasicEntity {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _Id;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Nome;
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public override int Id {
			get {
				return this._Id;
			}
			set {
				if ((this._Id != value)) {
					this._Id = value;
					this.SendPropertyChanging("Id");
				}
			}
		}
		/// <summary>
		/// IsVersion makes LINQ to SQL compare this value on update and delete, so saving a Perfil
		/// loaded before someone else's save fails with a change conflict rather than overwriting
		/// that save.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeStamp", AutoSync=AutoSync.Always, CanBeNull=false, DbType="rowversion NOT NULL", IsVersion=true)]
		public override byte[] TimeStamp {
			get {
				return this._TimeStamp;
			}
			set {
				if ((object.Equals(this._TimeStamp, value) == false)) {
					this._TimeStamp = value;
					this.SendPropertyChanging("TimeStamp");
				}
			}
		}
		/// <summary>
		/// Nullable and limited to 50 characters by the column, with no length check before submit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nome", DbType="VarChar(50)")]
		public string Nome {
			get {
				return this._Nome;
			}
			set {
				if ((string.Equals(this._Nome, value) == false)) {
					this._Nome = value;
					this.SendPropertyChanging("Nome");
				}
			}
		}
	} 
}
