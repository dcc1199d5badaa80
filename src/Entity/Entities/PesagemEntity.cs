/*
 * Maps the Pesagem table to a LINQ to SQL entity holding two required ints, text for movement
 * type, driver and two plates, and nullable timestamps and weights. It also holds optional
 * IdItemDeEstoque and IdLavoura and free-text Observacoes. Rows load directly into the private
 * fields named by Storage. Each public setter writes its field and calls SendPropertyChanging with
 * the property name only when the new value differs. No property is derived from another, so every
 * value, PesoLiquido included, is stored exactly as assigned.
 */
using Domain.entity;

using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="Pesagem")]
	public class PesagemEntity : BasicEntity {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _Id;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _TimeStamp;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _IdBalanca;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _NumeroDoTicket;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _TipoDeMovimentacao;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _NomeDoMotorista;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _PrimeiraPlaca;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _SegundaPlaca;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<System.DateTime> _DataEHoraDaEntrada;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<System.DateTime> _DataEHoraDaSaida;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<int> _PesoNaEntrada;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<int> _PesoNaSaida;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<int> _PesoLiquido;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<System.DateTime> _DataEHoraDaEmissaoDoTicket;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<System.DateTime> _DataEHoraDoCancelamento;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdItemDeEstoque;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.Nullable<int> _IdLavoura;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _Observacoes;
		/// <summary>
		/// Identity key filled by the database on insert and copied back by AutoSync.OnInsert; it
		/// is 0 on an entity not yet submitted.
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
		/// Rowversion checked on update and delete for concurrency, and reloaded after every insert
		/// and update because of AutoSync.Always.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TimeStamp", AutoSync=AutoSync.Always, CanBeNull=false, DbType="rowversion NOT NULL", IsVersion=true)]
		public override byte[] TimeStamp {
			get {
				return this._TimeStamp;
			}
			set {
				// Arrays compare by reference here, so a fresh array with the same bytes is still
				// treated as a change.
				if ((object.Equals(this._TimeStamp, value) == false)) {
					this._TimeStamp = value;
					this.SendPropertyChanging("TimeStamp");
				}
			}
		}
		/// <summary>
		/// IdBalanca and NumeroDoTicket are NOT NULL ints, so an entity never given them is saved
		/// with 0. Nothing in this class checks that a ticket number is unique.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdBalanca", DbType="Int NOT NULL")]
		public int IdBalanca {
			get {
				return this._IdBalanca;
			}
			set {
				if ((this._IdBalanca != value)) {
					this._IdBalanca = value;
					this.SendPropertyChanging("IdBalanca");
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NumeroDoTicket", DbType="Int NOT NULL")]
		public int NumeroDoTicket {
			get {
				return this._NumeroDoTicket;
			}
			set {
				if ((this._NumeroDoTicket != value)) {
					this._NumeroDoTicket = value;
					this.SendPropertyChanging("NumeroDoTicket");
				}
			}
		}
		/// <summary>
		/// Free text up to 50 characters; the code does not restrict it to any fixed set of values.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipoDeMovimentacao", DbType="VarChar(50)")]
		public string TipoDeMovimentacao {
			get {
				return this._TipoDeMovimentacao;
			}
			set {
				if ((string.Equals(this._TipoDeMovimentacao, value) == false)) {
					this._TipoDeMovimentacao = value;
					this.SendPropertyChanging("TipoDeMovimentacao");
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NomeDoMotorista", DbType="VarChar(50)")]
		public string NomeDoMotorista {
			get {
				return this._NomeDoMotorista;
			}
			set {
				if ((string.Equals(this._NomeDoMotorista, value) == false)) {
					this._NomeDoMotorista = value;
					this.SendPropertyChanging("NomeDoMotorista");
				}
			}
		}
		/// <summary>
		/// PrimeiraPlaca and SegundaPlaca are separate nullable VarChar(50) columns, and either may
		/// be null independently of the other.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PrimeiraPlaca", DbType="VarChar(50)")]
		public string PrimeiraPlaca {
			get {
				return this._PrimeiraPlaca;
			}
			set {
				if ((string.Equals(this._PrimeiraPlaca, value) == false)) {
					this._PrimeiraPlaca = value;
					this.SendPropertyChanging("PrimeiraPlaca");
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SegundaPlaca", DbType="VarChar(50)")]
		public string SegundaPlaca {
			get {
				return this._SegundaPlaca;
			}
			set {
				if ((string.Equals(this._SegundaPlaca, value) == false)) {
					this._SegundaPlaca = value;
					this.SendPropertyChanging("SegundaPlaca");
				}
			}
		}
		/// <summary>
		/// Nullable DateTime, where null is stored as SQL NULL. A non-null value outside the range
		/// of the SQL DateTime type, such as default(DateTime), fails when submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataEHoraDaEntrada", DbType="DateTime")]
		public System.Nullable<System.DateTime> DataEHoraDaEntrada {
			get {
				return this._DataEHoraDaEntrada;
			}
			set {
				// The lifted comparison treats two nulls as equal, and DateTime equality looks
				// only at ticks, not Kind. The same instant re-assigned with a different Kind
				// therefore does not notify.
				if ((this._DataEHoraDaEntrada != value)) {
					this._DataEHoraDaEntrada = value;
					this.SendPropertyChanging("DataEHoraDaEntrada");
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataEHoraDaSaida", DbType="DateTime")]
		public System.Nullable<System.DateTime> DataEHoraDaSaida {
			get {
				return this._DataEHoraDaSaida;
			}
			set {
				if ((this._DataEHoraDaSaida != value)) {
					this._DataEHoraDaSaida = value;
					this.SendPropertyChanging("DataEHoraDaSaida");
				}
			}
		}
		/// <summary>
		/// Whole-number weights with no unit conversion; entry and exit weights are independent,
		/// and each may be null on its own.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PesoNaEntrada", DbType="Int")]
		public System.Nullable<int> PesoNaEntrada {
			get {
				return this._PesoNaEntrada;
			}
			set {
				if ((this._PesoNaEntrada != value)) {
					this._PesoNaEntrada = value;
					this.SendPropertyChanging("PesoNaEntrada");
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PesoNaSaida", DbType="Int")]
		public System.Nullable<int> PesoNaSaida {
			get {
				return this._PesoNaSaida;
			}
			set {
				if ((this._PesoNaSaida != value)) {
					this._PesoNaSaida = value;
					this.SendPropertyChanging("PesoNaSaida");
				}
			}
		}
		/// <summary>
		/// A stored column, not computed. For example, setting PesoNaEntrada to 30000 and
		/// PesoNaSaida to 12000 leaves PesoLiquido unchanged until a caller assigns it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PesoLiquido", DbType="Int")]
		public System.Nullable<int> PesoLiquido {
			get {
				return this._PesoLiquido;
			}
			set {
				if ((this._PesoLiquido != value)) {
					this._PesoLiquido = value;
					this.SendPropertyChanging("PesoLiquido");
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataEHoraDaEmissaoDoTicket", DbType="DateTime")]
		public System.Nullable<System.DateTime> DataEHoraDaEmissaoDoTicket {
			get {
				return this._DataEHoraDaEmissaoDoTicket;
			}
			set {
				if ((this._DataEHoraDaEmissaoDoTicket != value)) {
					this._DataEHoraDaEmissaoDoTicket = value;
					this.SendPropertyChanging("DataEHoraDaEmissaoDoTicket");
				}
			}
		}
		/// <summary>
		/// Setting this changes only this column; no other property is cleared, checked or
		/// recalculated.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataEHoraDoCancelamento", DbType="DateTime")]
		public System.Nullable<System.DateTime> DataEHoraDoCancelamento {
			get {
				return this._DataEHoraDoCancelamento;
			}
			set {
				if ((this._DataEHoraDoCancelamento != value)) {
					this._DataEHoraDoCancelamento = value;
					this.SendPropertyChanging("DataEHoraDoCancelamento");
				}
			}
		}
		/// <summary>
		/// Optional reference stored as a nullable Int; null and a number compare as different, so
		/// clearing it notifies.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdItemDeEstoque", DbType="Int")]
		public System.Nullable<int> IdItemDeEstoque {
			get {
				return this._IdItemDeEstoque;
			}
			set {
				if ((this._IdItemDeEstoque != value)) {
					this._IdItemDeEstoque = value;
					this.SendPropertyChanging("IdItemDeEstoque");
				}
			}
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IdLavoura", DbType="Int")]
		public System.Nullable<int> IdLavoura {
			get {
				return this._IdLavoura;
			}
			set {
				if ((this._IdLavoura != value)) {
					this._IdLavoura = value;
					this.SendPropertyChanging("IdLavoura");
				}
			}
		}
		/// <summary>
		/// VarChar(MAX), so unlike the 50-character text columns it has no practical length limit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Observacoes", DbType="VarChar(MAX)")]
		public string Observacoes {
			get {
				return this._Observacoes;
			}
			set {
				if ((string.Equals(this._Observacoes, value) == false)) {
					this._Observacoes = value;
					this.SendPropertyChanging("Observacoes");
				}
			}
		}
	} 
}
