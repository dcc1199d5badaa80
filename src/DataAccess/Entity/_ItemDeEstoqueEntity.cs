/*
 * Maps one row of the ItemDeEstoque table to an object through LINQ to SQL attributes, with one
 * private field behind each mapped property. Every setter first compares the incoming value with
 * the stored one, and only on a difference stores it and calls OnPropertyChanged with the matching
 * constant from ItemDeEstoqueFields, so assigning an equal value does nothing. How values are
 * compared depends on the type: ordinal for strings, Nullable.Equals for nullable numbers,
 * Object.Equals for the version bytes, and the != operator for the rest. Id and TimeStamp override
 * members of BasicEntity, so code working through the base type reaches these mappings.
 */
#region 

using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;
using System.Diagnostics;

using Infra.Attributes;

#endregion

namespace DataAccess.Entity {
	#region ItemDeEstoqueEntity

	/// <summary>
		/// Table Name: ItemDeEstoque
	/// </summary>
	[Table ( Name = @"ItemDeEstoque" )]
	public  class ItemDeEstoqueEntity : Domain.entity.BasicEntity
	{
			#region Variables
			/// <summary>
			/// Backing fields are hidden from the debugger so that only the properties show, each
			/// holding the last value that passed its setter's change check.
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						Int32											_id;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						Byte[]											_timeStamp;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						String											_nome;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						Boolean											_ativo;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						Int32											_idGrupo;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						String											_codigo;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						Int32											_idUnidade;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						Nullable<Int32>									_idCultura;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						Boolean											_exigeRequisicao;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						Boolean											_deduzirDescontos;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						String											_referenciaAlternativa;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						String											_aplicacao;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						String											_gtin;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						Int32											_idTipo;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						Boolean											_controlarEstoquePorLote;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						Boolean											_pesagemHabilitada;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						Boolean											_pesagemObrigatoria;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						Decimal											_precoReferenciaDescontoFrete;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						String											_codigoNcm;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						String											_origemMercadoria;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						Nullable<Int32>									_idUnidadeDeMedidaTributavel;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						String											_codigoSped;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						String											_codigoExcecaoIpi;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						Nullable<Int32>									_idServicoISS;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						Nullable<Decimal>								_aliquotaIcms;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						String											_cest;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						String											_codigoAnp;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						String											_nomeAnp;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private 						Decimal											_aliquotaIcmsAdRem;
			#endregion
		
			#region Public Properties


			/// <summary>
			/// The database assigns this key on insert, and LINQ to SQL writes the generated value
			/// back through this setter, which also raises the change notification.
			/// </summary>
			[Column( IsPrimaryKey = true, IsDbGenerated = true )]
			public override Int32 Id {
				get { return _id; }
				set {
					// A new entity starts at 0 here until the key is assigned, so 0 marks a row
					// that was never stored.
					if ( _id != value ) {
						_id = value;
						OnPropertyChanged( ItemDeEstoqueFields.Id );
					}
				}
			}
			
			/// <summary>
			/// As the version column, this value is sent back with updates so a row changed by
			/// someone else since it was read is detected instead of overwritten.
			/// </summary>
			[Column( IsVersion = true )]
			public override Byte[] TimeStamp {
				get { return _timeStamp; }
				set {
					// Object.Equals on arrays compares references, so a new array holding the same
					// bytes as the old one still counts as a change and raises the notification.
					if ( !Object.Equals( _timeStamp, value ) ) {
						_timeStamp = value;
						OnPropertyChanged( ItemDeEstoqueFields.TimeStamp );
					}
				}
			}

			[Column]
			public String Nome {
				get { return _nome; }
				set {
					// The ordinal comparison is case-sensitive, so changing "abc" to "ABC" raises
					// a notification, while null to null does not.
					if ( !String.Equals( _nome, value, StringComparison.Ordinal ) ) {
						_nome = value;
						OnPropertyChanged( ItemDeEstoqueFields.Nome );
					}
				}
			}


			/// <summary>
			/// ID Type: int
			/// </summary>
			[Column(DbType="int")]
			public Boolean Ativo {
				// Although the property is Boolean, the mapping stores it in an integer column and
				// converts the value each way on load and save.
				get { return _ativo; }
				set {
					if ( _ativo != value ) {
						_ativo = value;
						OnPropertyChanged( ItemDeEstoqueFields.Ativo );
					}
				}
			}

			[Column]
			public Int32 IdGrupo {
				// Like the other Int32 columns, a new entity holds 0 here until a value is set,
				// because the field cannot be null.
				get { return _idGrupo; }
				set {
					if ( _idGrupo != value ) {
						_idGrupo = value;
						OnPropertyChanged( ItemDeEstoqueFields.IdGrupo );
					}
				}
			}

			[Column]
			public String Codigo {
				get { return _codigo; }
				set {
					if ( !String.Equals( _codigo, value, StringComparison.Ordinal ) ) {
						_codigo = value;
						OnPropertyChanged( ItemDeEstoqueFields.Codigo );
					}
				}
			}

			[Column]
			public Int32 IdUnidade {
				get { return _idUnidade; }
				set {
					if ( _idUnidade != value ) {
						_idUnidade = value;
						OnPropertyChanged( ItemDeEstoqueFields.IdUnidade );
					}
				}
			}

			[Column]
			public Nullable<Int32> IdCultura {
				get { return _idCultura; }
				set {
					// Nullable.Equals treats two nulls as equal and null as different from 0, so
					// moving from null to 0 raises a notification.
					if ( !Nullable.Equals<Int32>( _idCultura, value ) ) {
						_idCultura = value;
						OnPropertyChanged( ItemDeEstoqueFields.IdCultura );
					}
				}
			}


			/// <summary>
			/// ID Type: int
			/// </summary>
			[Column(DbType="int")]
			public Boolean ExigeRequisicao {
				// Boolean stored in an integer column; a setter call only raises the notification
				// when the flag actually flips.
				get { return _exigeRequisicao; }
				set {
					if ( _exigeRequisicao != value ) {
						_exigeRequisicao = value;
						OnPropertyChanged( ItemDeEstoqueFields.ExigeRequisicao );
					}
				}
			}


			/// <summary>
			/// ID Type: int
			/// </summary>
			[Column(DbType="int")]
			public Boolean DeduzirDescontos {
				get { return _deduzirDescontos; }
				set {
					if ( _deduzirDescontos != value ) {
						_deduzirDescontos = value;
						OnPropertyChanged( ItemDeEstoqueFields.DeduzirDescontos );
					}
				}
			}

			[Column]
			public String ReferenciaAlternativa {
				get { return _referenciaAlternativa; }
				set {
					if ( !String.Equals( _referenciaAlternativa, value, StringComparison.Ordinal ) ) {
						_referenciaAlternativa = value;
						OnPropertyChanged( ItemDeEstoqueFields.ReferenciaAlternativa );
					}
				}
			}

			[Column]
			public String Aplicacao {
				get { return _aplicacao; }
				set {
					if ( !String.Equals( _aplicacao, value, StringComparison.Ordinal ) ) {
						_aplicacao = value;
						OnPropertyChanged( ItemDeEstoqueFields.Aplicacao );
					}
				}
			}

			/// <summary>
			/// Compared ordinally like the other string columns, so a value differing only in case
			/// or in surrounding spaces counts as a change.
			/// </summary>
			[Column]
			public String GTIN {
				get { return _gtin; }
				set {
					if ( !String.Equals( _gtin, value, StringComparison.Ordinal ) ) {
						_gtin = value;
						OnPropertyChanged( ItemDeEstoqueFields.GTIN );
					}
				}
			}

			[Column]
			public Int32 IdTipo {
				get { return _idTipo; }
				set {
					if ( _idTipo != value ) {
						_idTipo = value;
						OnPropertyChanged( ItemDeEstoqueFields.IdTipo );
					}
				}
			}


			/// <summary>
			/// ID Type: smallint
			/// </summary>
			[Column(DbType="smallint")]
			public Boolean ControlarEstoquePorLote {
				// Boolean kept in a smallint column rather than int; the mapping converts it both
				// ways just as it does for the int-backed flags.
				get { return _controlarEstoquePorLote; }
				set {
					if ( _controlarEstoquePorLote != value ) {
						_controlarEstoquePorLote = value;
						OnPropertyChanged( ItemDeEstoqueFields.ControlarEstoquePorLote );
					}
				}
			}


			/// <summary>
			/// ID Type: smallint
			/// </summary>
			[Column(DbType="smallint")]
			public Boolean PesagemHabilitada {
				// Stored and compared independently of PesagemObrigatoria; nothing in this class
				// keeps the two flags consistent with each other.
				get { return _pesagemHabilitada; }
				set {
					if ( _pesagemHabilitada != value ) {
						_pesagemHabilitada = value;
						OnPropertyChanged( ItemDeEstoqueFields.PesagemHabilitada );
					}
				}
			}


			/// <summary>
			/// ID Type: smallint
			/// </summary>
			[Column(DbType="smallint")]
			public Boolean PesagemObrigatoria {
				get { return _pesagemObrigatoria; }
				set {
					if ( _pesagemObrigatoria != value ) {
						_pesagemObrigatoria = value;
						OnPropertyChanged( ItemDeEstoqueFields.PesagemObrigatoria );
					}
				}
			}

			[Column]
			public Decimal PrecoReferenciaDescontoFrete {
				get { return _precoReferenciaDescontoFrete; }
				set {
					// Decimal != ignores scale, so changing 1.0m to 1.00m is not a change and
					// raises no notification, even though the stored scale would differ.
					if ( _precoReferenciaDescontoFrete != value ) {
						_precoReferenciaDescontoFrete = value;
						OnPropertyChanged( ItemDeEstoqueFields.PrecoReferenciaDescontoFrete );
					}
				}
			}

			[Column]
			public String CodigoNcm {
				get { return _codigoNcm; }
				set {
					if ( !String.Equals( _codigoNcm, value, StringComparison.Ordinal ) ) {
						_codigoNcm = value;
						OnPropertyChanged( ItemDeEstoqueFields.CodigoNcm );
					}
				}
			}

			[Column]
			public String OrigemMercadoria {
				get { return _origemMercadoria; }
				set {
					if ( !String.Equals( _origemMercadoria, value, StringComparison.Ordinal ) ) {
						_origemMercadoria = value;
						OnPropertyChanged( ItemDeEstoqueFields.OrigemMercadoria );
					}
				}
			}

			[Column]
			public Nullable<Int32> IdUnidadeDeMedidaTributavel {
				get { return _idUnidadeDeMedidaTributavel; }
				set {
					// Same null rule as IdCultura: null and 0 differ, and two nulls are equal.
					if ( !Nullable.Equals<Int32>( _idUnidadeDeMedidaTributavel, value ) ) {
						_idUnidadeDeMedidaTributavel = value;
						OnPropertyChanged( ItemDeEstoqueFields.IdUnidadeDeMedidaTributavel );
					}
				}
			}

			[Column]
			public String CodigoSped {
				get { return _codigoSped; }
				set {
					if ( !String.Equals( _codigoSped, value, StringComparison.Ordinal ) ) {
						_codigoSped = value;
						OnPropertyChanged( ItemDeEstoqueFields.CodigoSped );
					}
				}
			}

			[Column]
			public String CodigoExcecaoIpi {
				get { return _codigoExcecaoIpi; }
				set {
					if ( !String.Equals( _codigoExcecaoIpi, value, StringComparison.Ordinal ) ) {
						_codigoExcecaoIpi = value;
						OnPropertyChanged( ItemDeEstoqueFields.CodigoExcecaoIpi );
					}
				}
			}

			[Column]
			public Nullable<Int32> IdServicoISS {
				get { return _idServicoISS; }
				set {
					if ( !Nullable.Equals<Int32>( _idServicoISS, value ) ) {
						_idServicoISS = value;
						OnPropertyChanged( ItemDeEstoqueFields.IdServicoISS );
					}
				}
			}

			[Column]
			public Nullable<Decimal> AliquotaIcms {
				get { return _aliquotaIcms; }
				set {
					// Both the null rule and the scale rule apply here: null to 0m raises a
					// notification, while 5.0m to 5.00m does not.
					if ( !Nullable.Equals<Decimal>( _aliquotaIcms, value ) ) {
						_aliquotaIcms = value;
						OnPropertyChanged( ItemDeEstoqueFields.AliquotaIcms );
					}
				}
			}

			[Column]
			public String Cest {
				get { return _cest; }
				set {
					if ( !String.Equals( _cest, value, StringComparison.Ordinal ) ) {
						_cest = value;
						OnPropertyChanged( ItemDeEstoqueFields.Cest );
					}
				}
			}

			[Column]
			public String CodigoAnp {
				get { return _codigoAnp; }
				set {
					if ( !String.Equals( _codigoAnp, value, StringComparison.Ordinal ) ) {
						_codigoAnp = value;
						OnPropertyChanged( ItemDeEstoqueFields.CodigoAnp );
					}
				}
			}

			[Column]
			public String NomeAnp {
				get { return _nomeAnp; }
				set {
					if ( !String.Equals( _nomeAnp, value, StringComparison.Ordinal ) ) {
						_nomeAnp = value;
						OnPropertyChanged( ItemDeEstoqueFields.NomeAnp );
					}
				}
			}

			[Column]
			public Decimal AliquotaIcmsAdRem {
				get { return _aliquotaIcmsAdRem; }
				set {
					// This column is not nullable, so a new entity starts at 0m, and equal amounts
					// with a different scale count as unchanged.
					if ( _aliquotaIcmsAdRem != value ) {
						_aliquotaIcmsAdRem = value;
						OnPropertyChanged( ItemDeEstoqueFields.AliquotaIcmsAdRem );
					}
				}
			}

			#endregion


	}
	#endregion
}
