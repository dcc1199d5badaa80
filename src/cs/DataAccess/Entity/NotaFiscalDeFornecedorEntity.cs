/*
 * Maps one row of the NotaFiscalDeFornecedor table to an object through LINQ to SQL attributes,
 * building on Domain.entity.BasicEntity. Each column is a public property backed by a private
 * field. Reads return the field. Writes store the value and pass the matching PropertyNames entry
 * to the inherited OnPropertyChanged, but only when the new value differs from the stored one. Id
 * and TimeStamp override base members, so code holding a BasicEntity reaches the key and version
 * too.
 */
using Domain;
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace DataAccess.Entity
{
	/// <summary>
	/// The table name is given explicitly, while no Column attribute below names its column. Each
	/// property therefore maps to a column spelled exactly like the property, and renaming a
	/// property renames the column LINQ to SQL expects.
	/// </summary>
	[Table(Name = "NotaFiscalDeFornecedor")]
	public class NotaFiscalDeFornecedorEntity : Domain.entity.BasicEntity
	{
		/// <summary>
		/// Every backing field is hidden from debugger variable windows, so only the properties
		/// show. Fields left unset keep CLR defaults until a value is assigned: zero, false, null,
		/// or DateTime.MinValue for the two non-nullable dates.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int id;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] timeStamp;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime dataDeEntrada;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime dataDeEmissao;

		/// <summary>
		/// Nullable fields such as this one hold columns that may be NULL; null is their default
		/// and stays distinct from zero or any date.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime? dataDeVencimento;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int numeroNotaFiscal;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string serieNotaFiscal;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int idFornecedor;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal valorLiquido;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string observacao;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? idEmpresa;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool verificarOrdemDeCompra;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal valorTotalDosProdutos;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string chaveDeAcesso;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string naturezaDaOperacao;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string siglaDoEstadoDeOrigem;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string siglaDoEstadoDeDestino;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string tipoDeOperacao;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? idUnidadeDeNegocio;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal valorDaBaseDeCalculoDasRetencoes;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal percentagemTotalDasRetencoes;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal valorTotalDasRetencoes;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? idPesagem;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal valorDoDesconto;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string tag1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int idTipoDeEntrada;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string informacoesComplementares;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? idInscricaoEstadual;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string codigoDocumentoFiscalIcms;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? idRemetente;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? modalidadeFrete;

		/// <summary>
		/// The database generates the key on insert, so a new entity keeps 0 here until LINQ to SQL
		/// submits it and writes the generated value back through this setter.
		/// </summary>
		[Column(IsPrimaryKey = true, IsDbGenerated = true)]
		public override int Id
		{
			get
			{
				return this.id;
			}
			set
			{
				// Plain != on an int means assigning the current value, e.g. 7 over 7, skips the
				// notification entirely.
				if (this.id != value)
				{
					this.id = value;
					this.OnPropertyChanged(PropertyNames.Id);
				}
			}
		}

		/// <summary>
		/// The version column takes part in LINQ to SQL's optimistic concurrency check on update
		/// and delete. The library refreshes it after each submit, so callers normally leave it
		/// alone.
		/// </summary>
		[Column(IsVersion = true)]
		public override byte[] TimeStamp
		{
			get
			{
				return this.timeStamp;
			}
			set
			{
				// object.Equals on byte[] compares references, not contents. A new array holding
				// the same bytes counts as a change and raises the notification, while the same
				// array instance does not.
				if (!object.Equals((object)this.timeStamp, (object)value))
				{
					this.timeStamp = value;
					this.OnPropertyChanged(PropertyNames.TimeStamp);
				}
			}
		}


		/// <summary>
		/// DateTime comparison with != covers both the date and the time of day. Setting a value
		/// that differs only by time still counts as a change.
		/// </summary>
		[Column]
		public DateTime DataDeEntrada
		{
			get
			{
				return this.dataDeEntrada;
			}
			set
			{
				if (this.dataDeEntrada != value)
				{
					this.dataDeEntrada = value;
					this.OnPropertyChanged(PropertyNames.DataDeEntrada);
				}
			}
		}


		[Column]
		public DateTime DataDeEmissao
		{
			get
			{
				return this.dataDeEmissao;
			}
			set
			{
				if (this.dataDeEmissao != value)
				{
					this.dataDeEmissao = value;
					this.OnPropertyChanged(PropertyNames.DataDeEmissao);
				}
			}
		}


		/// <summary>
		/// Null marks a missing value for this column, unlike the two non-nullable dates above.
		/// </summary>
		[Column]
		public DateTime? DataDeVencimento
		{
			get
			{
				return this.dataDeVencimento;
			}
			set
			{
				// Lifted != on DateTime? treats null versus null as equal and null versus any date
				// as different. Clearing an already null value raises nothing, while going from
				// null to a date raises one notification.
				if (this.dataDeVencimento != value)
				{
					this.dataDeVencimento = value;
					this.OnPropertyChanged(PropertyNames.DataDeVencimento);
				}
			}
		}


		[Column]
		public int NumeroNotaFiscal
		{
			get
			{
				return this.numeroNotaFiscal;
			}
			set
			{
				if (this.numeroNotaFiscal != value)
				{
					this.numeroNotaFiscal = value;
					this.OnPropertyChanged(PropertyNames.NumeroNotaFiscal);
				}
			}
		}


		[Column]
		public string SerieNotaFiscal
		{
			get
			{
				return this.serieNotaFiscal;
			}
			set
			{
				// For strings, object.Equals uses value equality and accepts null on either side.
				// Assigning an equal string built elsewhere does not notify, but null versus ""
				// does, since those differ.
				if (!object.Equals((object)this.serieNotaFiscal, (object)value))
				{
					this.serieNotaFiscal = value;
					this.OnPropertyChanged(PropertyNames.SerieNotaFiscal);
				}
			}
		}


		[Column]
		public int IdFornecedor
		{
			get
			{
				return this.idFornecedor;
			}
			set
			{
				if (this.idFornecedor != value)
				{
					this.idFornecedor = value;
					this.OnPropertyChanged(PropertyNames.IdFornecedor);
				}
			}
		}


		[Column]
		public decimal ValorLiquido
		{
			get
			{
				return this.valorLiquido;
			}
			set
			{
				if (this.valorLiquido != value)
				{
					this.valorLiquido = value;
					this.OnPropertyChanged(PropertyNames.ValorLiquido);
				}
			}
		}


		[Column]
		public string Observacao
		{
			get
			{
				return this.observacao;
			}
			set
			{
				if (!object.Equals((object)this.observacao, (object)value))
				{
					this.observacao = value;
					this.OnPropertyChanged(PropertyNames.Observacao);
				}
			}
		}


		[Column]
		public int? IdEmpresa
		{
			get
			{
				return this.idEmpresa;
			}
			set
			{
				// Works like the other int? setters. Going from null to 3 notifies once, and 3 to
				// 3 or null to null notifies nothing.
				if (this.idEmpresa != value)
				{
					this.idEmpresa = value;
					this.OnPropertyChanged(PropertyNames.IdEmpresa);
				}
			}
		}


		/// <summary>
		/// The bool is stored in a smallint column, which LINQ to SQL converts to and from bool
		/// when reading and writing. The DbType must keep matching the real column type.
		/// </summary>
		[Column(DbType = "smallint")]
		public bool VerificarOrdemDeCompra
		{
			get
			{
				return this.verificarOrdemDeCompra;
			}
			set
			{
				// A bool has only two states, so every assignment of the opposite value notifies
				// and any repeat of the current value is ignored.
				if (this.verificarOrdemDeCompra != value)
				{
					this.verificarOrdemDeCompra = value;
					this.OnPropertyChanged(PropertyNames.VerificarOrdemDeCompra);
				}
			}
		}


		/// <summary>
		/// Decimal columns declare no precision, so scale and rounding come from the database
		/// column itself, not from this mapping.
		/// </summary>
		[Column]
		public decimal ValorTotalDosProdutos
		{
			get
			{
				return this.valorTotalDosProdutos;
			}
			set
			{
				if (this.valorTotalDosProdutos != value)
				{
					this.valorTotalDosProdutos = value;
					this.OnPropertyChanged(PropertyNames.ValorTotalDosProdutos);
				}
			}
		}


		[Column]
		public string ChaveDeAcesso
		{
			get
			{
				return this.chaveDeAcesso;
			}
			set
			{
				if (!object.Equals((object)this.chaveDeAcesso, (object)value))
				{
					this.chaveDeAcesso = value;
					this.OnPropertyChanged(PropertyNames.ChaveDeAcesso);
				}
			}
		}


		[Column]
		public string NaturezaDaOperacao
		{
			get
			{
				return this.naturezaDaOperacao;
			}
			set
			{
				if (!object.Equals((object)this.naturezaDaOperacao, (object)value))
				{
					this.naturezaDaOperacao = value;
					this.OnPropertyChanged(PropertyNames.NaturezaDaOperacao);
				}
			}
		}


		[Column]
		public string SiglaDoEstadoDeOrigem
		{
			get
			{
				return this.siglaDoEstadoDeOrigem;
			}
			set
			{
				if (!object.Equals((object)this.siglaDoEstadoDeOrigem, (object)value))
				{
					this.siglaDoEstadoDeOrigem = value;
					this.OnPropertyChanged(PropertyNames.SiglaDoEstadoDeOrigem);
				}
			}
		}


		[Column]
		public string SiglaDoEstadoDeDestino
		{
			get
			{
				return this.siglaDoEstadoDeDestino;
			}
			set
			{
				if (!object.Equals((object)this.siglaDoEstadoDeDestino, (object)value))
				{
					this.siglaDoEstadoDeDestino = value;
					this.OnPropertyChanged(PropertyNames.SiglaDoEstadoDeDestino);
				}
			}
		}


		[Column]
		public string TipoDeOperacao
		{
			get
			{
				return this.tipoDeOperacao;
			}
			set
			{
				if (!object.Equals((object)this.tipoDeOperacao, (object)value))
				{
					this.tipoDeOperacao = value;
					this.OnPropertyChanged(PropertyNames.TipoDeOperacao);
				}
			}
		}


		[Column]
		public int? IdUnidadeDeNegocio
		{
			get
			{
				return this.idUnidadeDeNegocio;
			}
			set
			{
				if (this.idUnidadeDeNegocio != value)
				{
					this.idUnidadeDeNegocio = value;
					this.OnPropertyChanged(PropertyNames.IdUnidadeDeNegocio);
				}
			}
		}


		[Column]
		public decimal ValorDaBaseDeCalculoDasRetencoes
		{
			get
			{
				return this.valorDaBaseDeCalculoDasRetencoes;
			}
			set
			{
				if (this.valorDaBaseDeCalculoDasRetencoes != value)
				{
					this.valorDaBaseDeCalculoDasRetencoes = value;
					this.OnPropertyChanged(PropertyNames.ValorDaBaseDeCalculoDasRetencoes);
				}
			}
		}


		[Column]
		public decimal PercentagemTotalDasRetencoes
		{
			get
			{
				return this.percentagemTotalDasRetencoes;
			}
			set
			{
				if (this.percentagemTotalDasRetencoes != value)
				{
					this.percentagemTotalDasRetencoes = value;
					this.OnPropertyChanged(PropertyNames.PercentagemTotalDasRetencoes);
				}
			}
		}


		[Column]
		public decimal ValorTotalDasRetencoes
		{
			get
			{
				return this.valorTotalDasRetencoes;
			}
			set
			{
				if (this.valorTotalDasRetencoes != value)
				{
					this.valorTotalDasRetencoes = value;
					this.OnPropertyChanged(PropertyNames.ValorTotalDasRetencoes);
				}
			}
		}


		/// <summary>
		/// Another optional reference id. No check here ties it to any other property, so it can be
		/// set or cleared on its own.
		/// </summary>
		[Column]
		public int? IdPesagem
		{
			get
			{
				return this.idPesagem;
			}
			set
			{
				if (this.idPesagem != value)
				{
					this.idPesagem = value;
					this.OnPropertyChanged(PropertyNames.IdPesagem);
				}
			}
		}


		[Column]
		public decimal ValorDoDesconto
		{
			get
			{
				return this.valorDoDesconto;
			}
			set
			{
				if (this.valorDoDesconto != value)
				{
					this.valorDoDesconto = value;
					this.OnPropertyChanged(PropertyNames.ValorDoDesconto);
				}
			}
		}


		/// <summary>
		/// Same string pattern as the others: null is allowed and no length or format is enforced
		/// here. The database column decides what it accepts.
		/// </summary>
		[Column]
		public string Tag1
		{
			get
			{
				return this.tag1;
			}
			set
			{
				if (!object.Equals((object)this.tag1, (object)value))
				{
					this.tag1 = value;
					this.OnPropertyChanged(PropertyNames.Tag1);
				}
			}
		}


		/// <summary>
		/// Unlike IdFornecedor's neighbours that are nullable, this int column cannot be null. An
		/// unset entity sends 0 for it on insert.
		/// </summary>
		[Column]
		public int IdTipoDeEntrada
		{
			get
			{
				return this.idTipoDeEntrada;
			}
			set
			{
				if (this.idTipoDeEntrada != value)
				{
					this.idTipoDeEntrada = value;
					this.OnPropertyChanged(PropertyNames.IdTipoDeEntrada);
				}
			}
		}


		[Column]
		public string InformacoesComplementares
		{
			get
			{
				return this.informacoesComplementares;
			}
			set
			{
				if (!object.Equals((object)this.informacoesComplementares, (object)value))
				{
					this.informacoesComplementares = value;
					this.OnPropertyChanged(PropertyNames.InformacoesComplementares);
				}
			}
		}


		/// <summary>
		/// Nullable, so an entity can be saved without it. Null and 0 are different values here.
		/// </summary>
		[Column]
		public int? IdInscricaoEstadual
		{
			get
			{
				return this.idInscricaoEstadual;
			}
			set
			{
				if (this.idInscricaoEstadual != value)
				{
					this.idInscricaoEstadual = value;
					this.OnPropertyChanged(PropertyNames.IdInscricaoEstadual);
				}
			}
		}


		[Column]
		public string CodigoDocumentoFiscalIcms
		{
			get
			{
				return this.codigoDocumentoFiscalIcms;
			}
			set
			{
				if (!object.Equals((object)this.codigoDocumentoFiscalIcms, (object)value))
				{
					this.codigoDocumentoFiscalIcms = value;
					this.OnPropertyChanged(PropertyNames.CodigoDocumentoFiscalIcms);
				}
			}
		}


		/// <summary>
		/// Follows the same nullable pattern as the other optional ids. Changing it raises its own
		/// property name only, with no effect on related properties.
		/// </summary>
		[Column]
		public int? IdRemetente
		{
			get
			{
				return this.idRemetente;
			}
			set
			{
				if (this.idRemetente != value)
				{
					this.idRemetente = value;
					this.OnPropertyChanged(PropertyNames.IdRemetente);
				}
			}
		}


		/// <summary>
		/// This nullable int is also stored as smallint, so only values in the smallint range can
		/// be saved even though the property accepts any int.
		/// </summary>
		[Column(DbType = "smallint")]
		public int? ModalidadeFrete
		{
			get
			{
				return this.modalidadeFrete;
			}
			set
			{
				if (this.modalidadeFrete != value)
				{
					this.modalidadeFrete = value;
					this.OnPropertyChanged(PropertyNames.ModalidadeFrete);
				}
			}
		}
	}
}
