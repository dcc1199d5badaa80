/*
 * Maps one row of the EventoDeFolhaDePagamento table to an object for LINQ to SQL. Each row holds
 * descriptive text (Codigo, Nome, Tipo, Categoria), an active flag and a set of nullable account
 * ids. Besides one general debit and one general credit account, there is a debit id and a credit
 * id for each of nine categories, plus one credit id for the net amount payable. Each setter
 * stores into its private field and calls the inherited OnPropertyChanged, under the property's
 * own nameof name, only when the value actually differs. Id and TimeStamp override BasicEntity
 * members to carry the database-generated key and the row version.
 */
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;
namespace DataAccess.Entity
{
	/// <summary>
	/// No Column names a Storage field, so LINQ to SQL moves values through these properties;
	/// materializing a row passes each column value through its setter.
	/// </summary>
	[Table(Name="EventoDeFolhaDePagamento")]
	public class EventoDeFolhaDePagamentoEntity : BasicEntity
	{
		/// <summary>
		/// DebuggerBrowsable Never hides every backing field from debugger windows, leaving only
		/// the properties visible.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _id;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _timeStamp;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaContabilADebitar;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaContabilACreditar;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _codigo;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _nome;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _tipo;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _categoria;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isAtivo;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaCreditoLiquidoAPagar;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaDebitoSalarioMensal;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaDebitoDecimoTerceiro;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaDebitoProLabore;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaDebitoAdtoSalario;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaDebitoAdtoDecimoTerceiro;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaDebitoFerias;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaDebitoRescisao;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaDebitoAutonomos;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaDebitoTributo;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaCreditoSalarioMensal;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaCreditoDecimoTerceiro;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaCreditoProLabore;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaCreditoAdtoSalario;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaCreditoAdtoDecimoTerceiro;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaCreditoFerias;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaCreditoRescisao;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaCreditoAutonomos;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idContaCreditoTributo;

		/// <summary>
		/// The database fills the key on insert. An unsaved instance reads 0, so two new instances
		/// both report Id 0 until they are submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(IsPrimaryKey=true, IsDbGenerated=true)]
		public override int Id
		{
			get
			{
				return this._id;
			}
			set
			{
				if (this._id != value)
				{
					this._id = value;
					this.OnPropertyChanged(nameof(Id));
				}
			}
		}

		/// <summary>
		/// LINQ to SQL compares this row version on update and delete and refreshes it after
		/// writes. The setter compares array references, so a fresh array holding the same bytes is
		/// treated as a change.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(IsVersion=true)]
		public override byte[] TimeStamp
		{
			get
			{
				return this._timeStamp;
			}
			set
			{
				if (!global::System.Object.Equals(this._timeStamp, value))
				{
					this._timeStamp = value;
					this.OnPropertyChanged(nameof(TimeStamp));
				}
			}
		}

		/// <summary>
		/// General debit and credit account ids. Lifted != treats null to null as no change and
		/// null to 5 as a change; null is stored as NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaContabilADebitar
		{
			get
			{
				return this._idContaContabilADebitar;
			}
			set
			{
				if (this._idContaContabilADebitar != value)
				{
					this._idContaContabilADebitar = value;
					this.OnPropertyChanged(nameof(IdContaContabilADebitar));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaContabilACreditar
		{
			get
			{
				return this._idContaContabilACreditar;
			}
			set
			{
				if (this._idContaContabilACreditar != value)
				{
					this._idContaContabilACreditar = value;
					this.OnPropertyChanged(nameof(IdContaContabilACreditar));
				}
			}
		}

		/// <summary>
		/// Static String.Equals is ordinal and null-safe: "a" to "A" notifies, and null to null
		/// does not. The setter accepts any string, including null or empty, without trimming.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column]
		public string Codigo
		{
			get
			{
				return this._codigo;
			}
			set
			{
				if (!global::System.String.Equals(this._codigo, value))
				{
					this._codigo = value;
					this.OnPropertyChanged(nameof(Codigo));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public string Nome
		{
			get
			{
				return this._nome;
			}
			set
			{
				if (!global::System.String.Equals(this._nome, value))
				{
					this._nome = value;
					this.OnPropertyChanged(nameof(Nome));
				}
			}
		}

		/// <summary>
		/// Tipo and Categoria are free text compared the same way as Codigo; no list of allowed
		/// values is checked here.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column]
		public string Tipo
		{
			get
			{
				return this._tipo;
			}
			set
			{
				if (!global::System.String.Equals(this._tipo, value))
				{
					this._tipo = value;
					this.OnPropertyChanged(nameof(Tipo));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public string Categoria
		{
			get
			{
				return this._categoria;
			}
			set
			{
				if (!global::System.String.Equals(this._categoria, value))
				{
					this._categoria = value;
					this.OnPropertyChanged(nameof(Categoria));
				}
			}
		}

		/// <summary>
		/// The column is named Situacao with DbType smallint, so the generated SQL uses a smallint
		/// column while code sees a bool. LINQ queries must refer to IsAtivo; Situacao appears only
		/// in the SQL. A new instance starts as false.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column(Name="Situacao", DbType="smallint")]
		public bool IsAtivo
		{
			get
			{
				return this._isAtivo;
			}
			set
			{
				if (this._isAtivo != value)
				{
					this._isAtivo = value;
					this.OnPropertyChanged(nameof(IsAtivo));
				}
			}
		}

		/// <summary>
		/// This is the only credit id without a debit counterpart among the properties; it is
		/// independent of the nine paired categories.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaCreditoLiquidoAPagar
		{
			get
			{
				return this._idContaCreditoLiquidoAPagar;
			}
			set
			{
				if (this._idContaCreditoLiquidoAPagar != value)
				{
					this._idContaCreditoLiquidoAPagar = value;
					this.OnPropertyChanged(nameof(IdContaCreditoLiquidoAPagar));
				}
			}
		}

		/// <summary>
		/// The nine debit ids run in the same category order as the nine credit ids further down:
		/// SalarioMensal, DecimoTerceiro, ProLabore, AdtoSalario, AdtoDecimoTerceiro, Ferias,
		/// Rescisao, Autonomos and Tributo.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaDebitoSalarioMensal
		{
			get
			{
				return this._idContaDebitoSalarioMensal;
			}
			set
			{
				if (this._idContaDebitoSalarioMensal != value)
				{
					this._idContaDebitoSalarioMensal = value;
					this.OnPropertyChanged(nameof(IdContaDebitoSalarioMensal));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaDebitoDecimoTerceiro
		{
			get
			{
				return this._idContaDebitoDecimoTerceiro;
			}
			set
			{
				if (this._idContaDebitoDecimoTerceiro != value)
				{
					this._idContaDebitoDecimoTerceiro = value;
					this.OnPropertyChanged(nameof(IdContaDebitoDecimoTerceiro));
				}
			}
		}

		/// <summary>
		/// Each debit id is independent: setting it never touches its credit partner or any other
		/// account id, and only this property's name is notified.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaDebitoProLabore
		{
			get
			{
				return this._idContaDebitoProLabore;
			}
			set
			{
				if (this._idContaDebitoProLabore != value)
				{
					this._idContaDebitoProLabore = value;
					this.OnPropertyChanged(nameof(IdContaDebitoProLabore));
				}
			}
		}

		/// <summary>
		/// The Adto ids are separate columns from the plain SalarioMensal and DecimoTerceiro ones.
		/// A value set on one is not copied to the other.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaDebitoAdtoSalario
		{
			get
			{
				return this._idContaDebitoAdtoSalario;
			}
			set
			{
				if (this._idContaDebitoAdtoSalario != value)
				{
					this._idContaDebitoAdtoSalario = value;
					this.OnPropertyChanged(nameof(IdContaDebitoAdtoSalario));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaDebitoAdtoDecimoTerceiro
		{
			get
			{
				return this._idContaDebitoAdtoDecimoTerceiro;
			}
			set
			{
				if (this._idContaDebitoAdtoDecimoTerceiro != value)
				{
					this._idContaDebitoAdtoDecimoTerceiro = value;
					this.OnPropertyChanged(nameof(IdContaDebitoAdtoDecimoTerceiro));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaDebitoFerias
		{
			get
			{
				return this._idContaDebitoFerias;
			}
			set
			{
				if (this._idContaDebitoFerias != value)
				{
					this._idContaDebitoFerias = value;
					this.OnPropertyChanged(nameof(IdContaDebitoFerias));
				}
			}
		}

		/// <summary>
		/// Null is a valid state for every account id here; the setter stores it as NULL, and
		/// comparing null with null raises no notification.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaDebitoRescisao
		{
			get
			{
				return this._idContaDebitoRescisao;
			}
			set
			{
				if (this._idContaDebitoRescisao != value)
				{
					this._idContaDebitoRescisao = value;
					this.OnPropertyChanged(nameof(IdContaDebitoRescisao));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaDebitoAutonomos
		{
			get
			{
				return this._idContaDebitoAutonomos;
			}
			set
			{
				if (this._idContaDebitoAutonomos != value)
				{
					this._idContaDebitoAutonomos = value;
					this.OnPropertyChanged(nameof(IdContaDebitoAutonomos));
				}
			}
		}

		/// <summary>
		/// This is the last of the nine debit ids; its counterpart is IdContaCreditoTributo.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaDebitoTributo
		{
			get
			{
				return this._idContaDebitoTributo;
			}
			set
			{
				if (this._idContaDebitoTributo != value)
				{
					this._idContaDebitoTributo = value;
					this.OnPropertyChanged(nameof(IdContaDebitoTributo));
				}
			}
		}

		/// <summary>
		/// This is the first of the nine credit ids and pairs with IdContaDebitoSalarioMensal. Each
		/// pair is only a naming match: nothing in this class checks that both members are set, or
		/// that they differ.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaCreditoSalarioMensal
		{
			get
			{
				return this._idContaCreditoSalarioMensal;
			}
			set
			{
				if (this._idContaCreditoSalarioMensal != value)
				{
					this._idContaCreditoSalarioMensal = value;
					this.OnPropertyChanged(nameof(IdContaCreditoSalarioMensal));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaCreditoDecimoTerceiro
		{
			get
			{
				return this._idContaCreditoDecimoTerceiro;
			}
			set
			{
				if (this._idContaCreditoDecimoTerceiro != value)
				{
					this._idContaCreditoDecimoTerceiro = value;
					this.OnPropertyChanged(nameof(IdContaCreditoDecimoTerceiro));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaCreditoProLabore
		{
			get
			{
				return this._idContaCreditoProLabore;
			}
			set
			{
				if (this._idContaCreditoProLabore != value)
				{
					this._idContaCreditoProLabore = value;
					this.OnPropertyChanged(nameof(IdContaCreditoProLabore));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaCreditoAdtoSalario
		{
			get
			{
				return this._idContaCreditoAdtoSalario;
			}
			set
			{
				if (this._idContaCreditoAdtoSalario != value)
				{
					this._idContaCreditoAdtoSalario = value;
					this.OnPropertyChanged(nameof(IdContaCreditoAdtoSalario));
				}
			}
		}

		/// <summary>
		/// Same lifted comparison as the other nullable ids: changing 7 to 7 is silent, and
		/// changing 7 to null notifies.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaCreditoAdtoDecimoTerceiro
		{
			get
			{
				return this._idContaCreditoAdtoDecimoTerceiro;
			}
			set
			{
				if (this._idContaCreditoAdtoDecimoTerceiro != value)
				{
					this._idContaCreditoAdtoDecimoTerceiro = value;
					this.OnPropertyChanged(nameof(IdContaCreditoAdtoDecimoTerceiro));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaCreditoFerias
		{
			get
			{
				return this._idContaCreditoFerias;
			}
			set
			{
				if (this._idContaCreditoFerias != value)
				{
					this._idContaCreditoFerias = value;
					this.OnPropertyChanged(nameof(IdContaCreditoFerias));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaCreditoRescisao
		{
			get
			{
				return this._idContaCreditoRescisao;
			}
			set
			{
				if (this._idContaCreditoRescisao != value)
				{
					this._idContaCreditoRescisao = value;
					this.OnPropertyChanged(nameof(IdContaCreditoRescisao));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaCreditoAutonomos
		{
			get
			{
				return this._idContaCreditoAutonomos;
			}
			set
			{
				if (this._idContaCreditoAutonomos != value)
				{
					this._idContaCreditoAutonomos = value;
					this.OnPropertyChanged(nameof(IdContaCreditoAutonomos));
				}
			}
		}

		/// <summary>
		/// This is the last mapped column. When a category is added, its debit and credit
		/// properties need their own field, Column attribute and change check in the same form.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column]
		public int? IdContaCreditoTributo
		{
			get
			{
				return this._idContaCreditoTributo;
			}
			set
			{
				if (this._idContaCreditoTributo != value)
				{
					this._idContaCreditoTributo = value;
					this.OnPropertyChanged(nameof(IdContaCreditoTributo));
				}
			}
		}
	}
}
