/*
 * Maps rows of the OrdemDeServicoDeRequisicaoDeMaterial table to a LINQ to SQL entity that pairs
 * an IdRequisicaoDeMaterial with an IdOrdemDeServico. LINQ to SQL loads each column straight into
 * the private field named by Storage. Each public setter writes its field and calls
 * SendPropertyChanging only when the value differs. BOChanged lets another object's change events
 * push its IdRequisicaoDeMaterial into this entity.
 */
using Domain.entity;

using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="OrdemDeServicoDeRequisicaoDeMaterial")]
	public class OrdemDeServicoDeRequisicaoDeMaterialEntity : BasicEntity {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _Id;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdRequisicaoDeMaterial;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdOrdemDeServico;
		/// <summary>
		/// Identity primary key: the database assigns the number, and AutoSync.OnInsert copies it
		/// back after insert, so a new entity holds 0 until it is submitted.
		/// </summary>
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
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdRequisicaoDeMaterial", DbType="Int NOT NULL")]
		public int IdRequisicaoDeMaterial {
			get {
				return this._IdRequisicaoDeMaterial;
			}
			set {
				if ((this._IdRequisicaoDeMaterial != value)) {
					this._IdRequisicaoDeMaterial = value;
					this.SendPropertyChanging("IdRequisicaoDeMaterial");
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdOrdemDeServico", DbType="Int NOT NULL")]
		public int IdOrdemDeServico {
			get {
				return this._IdOrdemDeServico;
			}
			set {
				if ((this._IdOrdemDeServico != value)) {
					this._IdOrdemDeServico = value;
					this.SendPropertyChanging("IdOrdemDeServico");
				}
			}
		}
		/// <summary>
		/// Has the PropertyChangedEventHandler signature and ignores every property name except
		/// IdRequisicaoDeMaterial. It then reads that property from sender by reflection: a sender
		/// whose value becomes 42 sets this entity's IdRequisicaoDeMaterial to 42, and a sender
		/// already at 42 changes nothing.
		/// </summary>
		public void BOChanged(object sender, PropertyChangedEventArgs e){
			string propertyName = e.PropertyName;
			if(propertyName != "IdRequisicaoDeMaterial") return ;
			// Any failure here is swallowed by the empty catch and leaves the field unchanged: a
			// sender without the property, a null value, or a value that isn't a boxed int.
			try{
				IdRequisicaoDeMaterial = (int) sender.GetType().GetProperty("IdRequisicaoDeMaterial").GetValue(sender,null);
			}	catch{}
		}
	} 
}
