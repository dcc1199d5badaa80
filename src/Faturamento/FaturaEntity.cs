/*
 * Maps one row of the Fatura table to an object for LINQ to SQL. The class attribute binds the
 * table, and each Column property binds a column of the same name. Each property keeps its value
 * in a private field, and its setter calls the inherited OnPropertyChanged only when the new value
 * differs from the stored one, so assigning an equal value is silent. Id and TimeStamp override
 * BasicEntity members to carry the database-generated key and the row version. The remaining
 * properties hold invoice data: nullable ints for optional links, non-nullable ints for required
 * ones, decimals for amounts and strings for free text.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;
namespace DataAccess.Entity
{
	/// <summary>
	/// No Column here names a Storage field, so LINQ to SQL reads and writes each value through its
	/// property; loading a row therefore runs the setters and their change checks.
	/// </summary>
	[Table(Name="Fatura")]
	public class FaturaEntity : BasicEntity
	{
		/// <summary>
		/// DebuggerBrowsable Never hides every backing field from debugger variable windows, so
		/// each value appears once, under its property.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _id;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] _timeStamp;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idAnoAgricola;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _idEmpresa;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idUnidadeDeNegocio;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _idCliente;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idFaturaPadrao;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime _dataDeEmissao;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _valorTotalBruto;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _valorLiquidoDosItens;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _valorTotalLiquido;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _valorDescontoComercial;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _valorDescontoCalculado;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _baseDeCalculoDosDescontos;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _observacoes;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _tipoDeFatura;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _valorDoFrete;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal _valorDevolucoes;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? _idImovelRural;

		/// <summary>
		/// IsDbGenerated means the database assigns the key on insert. Until the row is submitted
		/// Id reads 0, and LINQ to SQL writes the generated key back afterwards.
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
					// nameof keeps the notified name in step with the property if it is renamed;
					// every setter in this class follows the same pattern.
					this.OnPropertyChanged(nameof(Id));
				}
			}
		}

		/// <summary>
		/// IsVersion marks the column LINQ to SQL compares on update and delete and reloads after
		/// each write. Object.Equals on two byte arrays compares references, so assigning a new
		/// array with identical bytes still counts as a change and notifies.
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
		/// Nullable ids compare with lifted !=. For example, null to null is no change, null to 3
		/// is a change, and null is written to the column as NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column]
		public int? IdAnoAgricola
		{
			get
			{
				return this._idAnoAgricola;
			}
			set
			{
				if (this._idAnoAgricola != value)
				{
					this._idAnoAgricola = value;
					this.OnPropertyChanged(nameof(IdAnoAgricola));
				}
			}
		}

		/// <summary>
		/// Because this is a non-nullable int, an unset company id stays 0 and is submitted as 0
		/// rather than NULL. IdCliente behaves the same way.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column]
		public int IdEmpresa
		{
			get
			{
				return this._idEmpresa;
			}
			set
			{
				if (this._idEmpresa != value)
				{
					this._idEmpresa = value;
					this.OnPropertyChanged(nameof(IdEmpresa));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public int? IdUnidadeDeNegocio
		{
			get
			{
				return this._idUnidadeDeNegocio;
			}
			set
			{
				if (this._idUnidadeDeNegocio != value)
				{
					this._idUnidadeDeNegocio = value;
					this.OnPropertyChanged(nameof(IdUnidadeDeNegocio));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public int IdCliente
		{
			get
			{
				return this._idCliente;
			}
			set
			{
				if (this._idCliente != value)
				{
					this._idCliente = value;
					this.OnPropertyChanged(nameof(IdCliente));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public int? IdFaturaPadrao
		{
			get
			{
				return this._idFaturaPadrao;
			}
			set
			{
				if (this._idFaturaPadrao != value)
				{
					this._idFaturaPadrao = value;
					this.OnPropertyChanged(nameof(IdFaturaPadrao));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public DateTime DataDeEmissao
		{
			get
			{
				return this._dataDeEmissao;
			}
			set
			{
				// DateTime.Equals compares ticks only. Assigning the same instant with a different
				// DateTimeKind counts as no change, so the field keeps the old value and its old
				// Kind.
				if (false == global::System.DateTime.Equals(this._dataDeEmissao, value))
				{
					this._dataDeEmissao = value;
					this.OnPropertyChanged(nameof(DataDeEmissao));
				}
			}
		}

		/// <summary>
		/// Decimal.Equals ignores scale. For example, setting 10.00m over a stored 10.0m is no
		/// change, so the field keeps 10.0m and nothing is notified. Every decimal setter below
		/// behaves this way.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column]
		public decimal ValorTotalBruto
		{
			get
			{
				return this._valorTotalBruto;
			}
			set
			{
				if (false == global::System.Decimal.Equals(this._valorTotalBruto, value))
				{
					this._valorTotalBruto = value;
					this.OnPropertyChanged(nameof(ValorTotalBruto));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public decimal ValorLiquidoDosItens
		{
			get
			{
				return this._valorLiquidoDosItens;
			}
			set
			{
				if (false == global::System.Decimal.Equals(this._valorLiquidoDosItens, value))
				{
					this._valorLiquidoDosItens = value;
					this.OnPropertyChanged(nameof(ValorLiquidoDosItens));
				}
			}
		}

		/// <summary>
		/// Nothing in this class derives one amount from another. Changing the discounts, freight
		/// or returns does not recompute either total; each setter only stores its own value and
		/// notifies.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column]
		public decimal ValorTotalLiquido
		{
			get
			{
				return this._valorTotalLiquido;
			}
			set
			{
				if (false == global::System.Decimal.Equals(this._valorTotalLiquido, value))
				{
					this._valorTotalLiquido = value;
					this.OnPropertyChanged(nameof(ValorTotalLiquido));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public decimal ValorDescontoComercial
		{
			get
			{
				return this._valorDescontoComercial;
			}
			set
			{
				if (false == global::System.Decimal.Equals(this._valorDescontoComercial, value))
				{
					this._valorDescontoComercial = value;
					this.OnPropertyChanged(nameof(ValorDescontoComercial));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public decimal ValorDescontoCalculado
		{
			get
			{
				return this._valorDescontoCalculado;
			}
			set
			{
				if (false == global::System.Decimal.Equals(this._valorDescontoCalculado, value))
				{
					this._valorDescontoCalculado = value;
					this.OnPropertyChanged(nameof(ValorDescontoCalculado));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public decimal BaseDeCalculoDosDescontos
		{
			get
			{
				return this._baseDeCalculoDosDescontos;
			}
			set
			{
				if (false == global::System.Decimal.Equals(this._baseDeCalculoDosDescontos, value))
				{
					this._baseDeCalculoDosDescontos = value;
					this.OnPropertyChanged(nameof(BaseDeCalculoDosDescontos));
				}
			}
		}

		/// <summary>
		/// The static String.Equals is ordinal and accepts nulls. Null to null is no change, while
		/// null to an empty string, or a change in letter case only, is a change.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column]
		public string Observacoes
		{
			get
			{
				return this._observacoes;
			}
			set
			{
				if (!global::System.String.Equals(this._observacoes, value))
				{
					this._observacoes = value;
					this.OnPropertyChanged(nameof(Observacoes));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public string TipoDeFatura
		{
			get
			{
				return this._tipoDeFatura;
			}
			set
			{
				if (!global::System.String.Equals(this._tipoDeFatura, value))
				{
					this._tipoDeFatura = value;
					this.OnPropertyChanged(nameof(TipoDeFatura));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public decimal ValorDoFrete
		{
			get
			{
				return this._valorDoFrete;
			}
			set
			{
				if (false == global::System.Decimal.Equals(this._valorDoFrete, value))
				{
					this._valorDoFrete = value;
					this.OnPropertyChanged(nameof(ValorDoFrete));
				}
			}
		}

		[global::System.Data.Linq.Mapping.Column]
		public decimal ValorDevolucoes
		{
			get
			{
				return this._valorDevolucoes;
			}
			set
			{
				if (false == global::System.Decimal.Equals(this._valorDevolucoes, value))
				{
					this._valorDevolucoes = value;
					this.OnPropertyChanged(nameof(ValorDevolucoes));
				}
			}
		}

		/// <summary>
		/// This is the last mapped column. Like the other nullable ids, assigning null clears the
		/// link, and notifies only if a value was set before.
		/// </summary>
		[global::System.Data.Linq.Mapping.Column]
		public int? IdImovelRural
		{
			get
			{
				return this._idImovelRural;
			}
			set
			{
				if (this._idImovelRural != value)
				{
					this._idImovelRural = value;
					this.OnPropertyChanged(nameof(IdImovelRural));
				}
			}
		}
	}
}
