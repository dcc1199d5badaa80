/*
 * Maps rows of the PartidaIRPF table to a LINQ to SQL entity with several required Int id columns,
 * two optional ids, two text columns and a Valor amount. Rows load directly into the private
 * fields named by Storage, so reading from the database does not pass through the setters. Each
 * setter writes its field and calls SendPropertyChanging with the property name only on a real
 * change. BOChanged copies IdLancamento from any object that reports that property changed.
 */
using Domain.entity;

using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="PartidaIRPF")]
	public class PartidaIRPFEntity : BasicEntity {
		/// <summary>
		/// Backing fields are hidden from the debugger's variable windows, so inspect the public
		/// properties instead.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _Id;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdLancamento;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdLancamentoProvisao;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdPartidaProvisao;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdContaIRPF;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _IdClienteFornecedor;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _IdImovelRural;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Natureza;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Historico;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _Valor;
		/// <summary>
		/// Primary key generated by the database, which LINQ to SQL reads back right after insert;
		/// assigning it by hand on a new entity has no effect on the generated value.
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
		/// <summary>
		/// IsVersion makes LINQ to SQL put this rowversion in the WHERE clause of updates and
		/// deletes, so a row changed elsewhere since loading causes a change conflict instead of
		/// being overwritten. AutoSync.Always reloads the value after every insert and update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeStamp", AutoSync=AutoSync.Always, CanBeNull=false, DbType="rowversion NOT NULL", IsVersion=true)]
		public override byte[] TimeStamp {
			get {
				return this._TimeStamp;
			}
			set {
				// object.Equals compares arrays by reference, so assigning a new array with
				// identical bytes still counts as a change and notifies.
				if ((object.Equals(this._TimeStamp, value) == false)) {
					this._TimeStamp = value;
					this.SendPropertyChanging("TimeStamp");
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdLancamento", DbType="Int NOT NULL")]
		public int IdLancamento {
			get {
				return this._IdLancamento;
			}
			set {
				if ((this._IdLancamento != value)) {
					this._IdLancamento = value;
					this.SendPropertyChanging("IdLancamento");
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdLancamentoProvisao", DbType="Int NOT NULL")]
		public int IdLancamentoProvisao {
			get {
				return this._IdLancamentoProvisao;
			}
			set {
				if ((this._IdLancamentoProvisao != value)) {
					this._IdLancamentoProvisao = value;
					this.SendPropertyChanging("IdLancamentoProvisao");
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdPartidaProvisao", DbType="Int NOT NULL")]
		public int IdPartidaProvisao {
			get {
				return this._IdPartidaProvisao;
			}
			set {
				if ((this._IdPartidaProvisao != value)) {
					this._IdPartidaProvisao = value;
					this.SendPropertyChanging("IdPartidaProvisao");
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdContaIRPF", DbType="Int NOT NULL")]
		public int IdContaIRPF {
			get {
				return this._IdContaIRPF;
			}
			set {
				if ((this._IdContaIRPF != value)) {
					this._IdContaIRPF = value;
					this.SendPropertyChanging("IdContaIRPF");
				}
			}
		}
		/// <summary>
		/// Nullable column. The lifted != treats two nulls as equal and null against any number as
		/// different, so clearing a set value notifies.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdClienteFornecedor", DbType="Int")]
		public int? IdClienteFornecedor {
			get {
				return this._IdClienteFornecedor;
			}
			set {
				if ((this._IdClienteFornecedor != value)) {
					this._IdClienteFornecedor = value;
					this.SendPropertyChanging("IdClienteFornecedor");
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdImovelRural", DbType="Int")]
		public int? IdImovelRural {
			get {
				return this._IdImovelRural;
			}
			set {
				if ((this._IdImovelRural != value)) {
					this._IdImovelRural = value;
					this.SendPropertyChanging("IdImovelRural");
				}
			}
		}
		/// <summary>
		/// The setter doesn't check length, so the 50-character limit of the column is left to the
		/// database when changes are submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Natureza", DbType="VarChar(50)")]
		public string Natureza {
			get {
				return this._Natureza;
			}
			set {
				// Static string.Equals compares ordinally and accepts nulls: null to null raises
				// nothing, while null to an empty string, or a change only in letter case,
				// notifies.
				if ((string.Equals(this._Natureza, value) == false)) {
					this._Natureza = value;
					this.SendPropertyChanging("Natureza");
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Historico", DbType="VarChar(MAX)")]
		public string Historico {
			get {
				return this._Historico;
			}
			set {
				if ((string.Equals(this._Historico, value) == false)) {
					this._Historico = value;
					this.SendPropertyChanging("Historico");
				}
			}
		}
		/// <summary>
		/// Decimal(14,2) holds at most 12 digits before the point and 2 after, so 999999999999.99
		/// is the largest value that fits; the setter applies no range check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor", DbType="Decimal(14,2) NOT NULL")]
		public decimal Valor {
			get {
				return this._Valor;
			}
			set {
				if ((this._Valor != value)) {
					this._Valor = value;
					this.SendPropertyChanging("Valor");
				}
			}
		}
		/// <summary>
		/// Uses the same reflection pattern, keyed to IdLancamento: any other property name returns
		/// at once. A missing property, a null sender, or a value that isn't a boxed int ends in
		/// the empty catch.
		/// </summary>
		public void BOChanged(object sender, PropertyChangedEventArgs e){
			string propertyName = e.PropertyName;
			if(propertyName != "IdLancamento") return ;
			try{
				IdLancamento = (int) sender.GetType().GetProperty("IdLancamento").GetValue(sender,null);
			}	catch{}
		}
	} 
}
