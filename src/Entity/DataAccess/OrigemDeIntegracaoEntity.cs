/*
 * Maps one row of the OrigemDeIntegracao table to an object that LINQ to SQL can load, track and
 * save. It holds a client id; server, port, database, user, password and linked-server columns;
 * several counters; invoice due-date settings; optional ids; two decimal discounts; and two flags.
 * Every setter compares the incoming value with its backing field. Only when they differ does it
 * store the value and call SendPropertyChanged with the matching Propriedades member. What counts
 * as different depends on the type: value equality for int, decimal, bool and nullable int,
 * ordinal equality for strings, and reference equality for the byte array.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Domain.sistema;
using Sistema.Properties;
using Domain.helper;
using Domain.entity;

namespace DataAccess.Entity
{
	/// <summary>
	/// A ColumnAttribute without a Name maps each property to a column of the same name. Without a
	/// Storage setting, LINQ to SQL reads and writes the column through the property accessors, so
	/// the setters below also run while rows are loaded from the database.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="OrigemDeIntegracao")]
	public class OrigemDeIntegracaoEntity : global::Domain.entity.BasicEntity
	{
		/// <summary>
		/// Id and TimeStamp are overridden with fields of their own; the overrides read and write
		/// _Id and _TimeStamp and do not call the base accessors.
		/// </summary>
		private int _Id;
		
		private byte[] _TimeStamp;
		
		private int _IdCliente;
		
		private string _NomeDoServidor;
		
		private int _Porta;
		
		private string _NomeDoBancoDeDados;
		
		private string _NomeDoUsuario;
		
		private string _Senha;
		
		private string _NomeDoLinkedServer;
		
		private int _NumeroDeOrdensDeServico;
		
		private int _NumeroDeOrcamentos;
		
		private int _NumeroDeTaxasAdm;
		
		private int _DiasVencimentoFaturas;
		
		private string _MetodoDeCalculoVencimentoFaturas;
		
		/// <summary>
		/// Each nullable id starts as null and stays null until it is assigned or loaded from a
		/// row.
		/// </summary>
		private System.Nullable<int> _IdContaDebito;
		
		private System.Nullable<int> _IdContaCreditoFornecedores;
		
		private System.Nullable<int> _IdContaCreditoRebates;
		
		private System.Nullable<int> _IdCentroDeCustos;
		
		private System.Nullable<int> _IdUnidadeDeNegocio;
		
		private System.Nullable<int> _IdContaDebitoValorNaoReembolsavel;
		
		private System.Nullable<int> _IdCentroDeCustoValorNaoReembolsavel;
		
		private System.Nullable<int> _IdTipoDeEntrada;
		
		private decimal _DescontoContratualPecas;
		
		private decimal _DescontoContratualServicos;
		
		private bool _IsNotificarFornecedores;
		
		private bool _IsNomearXmlComChaveDeAcesso;
		
		/// <summary>
		/// IsDbGenerated lets the database assign the key on insert. After SubmitChanges, LINQ to
		/// SQL writes the key back through this setter, so a new entity's Id goes from 0 to the
		/// generated value, say 15, and the notification fires once.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsPrimaryKey=true, IsDbGenerated=true)]
		public override int Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if ((this._Id != value))
				{
					this._Id = value;
					this.SendPropertyChanged(Propriedades.Id);
				}
			}
		}
		
		/// <summary>
		/// IsVersion makes LINQ to SQL add this column to the WHERE clause of updates and deletes.
		/// It raises ChangeConflictException when the stored version no longer matches, and reads
		/// the new version back after each write.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(IsVersion=true)]
		public override byte[] TimeStamp
		{
			get
			{
				return this._TimeStamp;
			}
			set
			{
				// The != compares array references, so assigning a different array that holds the
				// same bytes still stores it and raises the notification.
				if ((this._TimeStamp != value))
				{
					this._TimeStamp = value;
					this.SendPropertyChanged(Propriedades.TimeStamp);
				}
			}
		}
		
		/// <summary>
		/// Non-nullable ints start at 0, so setting 0 on a new instance changes nothing and sends
		/// no notification, while setting 3 stores it and notifies once.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int IdCliente
		{
			get
			{
				return this._IdCliente;
			}
			set
			{
				if ((this._IdCliente != value))
				{
					this._IdCliente = value;
					this.SendPropertyChanged(Propriedades.IdCliente);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string NomeDoServidor
		{
			get
			{
				return this._NomeDoServidor;
			}
			set
			{
				// Ordinal comparison is case-sensitive, so replacing "Srv" with "srv" counts as a
				// change; two nulls compare equal, while null and any non-null string do not.
				if ((string.Equals(this._NomeDoServidor, value, StringComparison.Ordinal) == false))
				{
					this._NomeDoServidor = value;
					this.SendPropertyChanged(Propriedades.NomeDoServidor);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int Porta
		{
			get
			{
				return this._Porta;
			}
			set
			{
				if ((this._Porta != value))
				{
					this._Porta = value;
					this.SendPropertyChanged(Propriedades.Porta);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string NomeDoBancoDeDados
		{
			get
			{
				return this._NomeDoBancoDeDados;
			}
			set
			{
				if ((string.Equals(this._NomeDoBancoDeDados, value, StringComparison.Ordinal) == false))
				{
					this._NomeDoBancoDeDados = value;
					this.SendPropertyChanged(Propriedades.NomeDoBancoDeDados);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string NomeDoUsuario
		{
			get
			{
				return this._NomeDoUsuario;
			}
			set
			{
				if ((string.Equals(this._NomeDoUsuario, value, StringComparison.Ordinal) == false))
				{
					this._NomeDoUsuario = value;
					this.SendPropertyChanged(Propriedades.NomeDoUsuario);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string Senha
		{
			get
			{
				return this._Senha;
			}
			set
			{
				if ((string.Equals(this._Senha, value, StringComparison.Ordinal) == false))
				{
					this._Senha = value;
					this.SendPropertyChanged(Propriedades.Senha);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string NomeDoLinkedServer
		{
			get
			{
				return this._NomeDoLinkedServer;
			}
			set
			{
				if ((string.Equals(this._NomeDoLinkedServer, value, StringComparison.Ordinal) == false))
				{
					this._NomeDoLinkedServer = value;
					this.SendPropertyChanged(Propriedades.NomeDoLinkedServer);
				}
			}
		}
		
		/// <summary>
		/// The counters are plain ints with no range check in the setter, so a negative value is
		/// stored and notified like any other.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int NumeroDeOrdensDeServico
		{
			get
			{
				return this._NumeroDeOrdensDeServico;
			}
			set
			{
				if ((this._NumeroDeOrdensDeServico != value))
				{
					this._NumeroDeOrdensDeServico = value;
					this.SendPropertyChanged(Propriedades.NumeroDeOrdensDeServico);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int NumeroDeOrcamentos
		{
			get
			{
				return this._NumeroDeOrcamentos;
			}
			set
			{
				if ((this._NumeroDeOrcamentos != value))
				{
					this._NumeroDeOrcamentos = value;
					this.SendPropertyChanged(Propriedades.NumeroDeOrcamentos);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int NumeroDeTaxasAdm
		{
			get
			{
				return this._NumeroDeTaxasAdm;
			}
			set
			{
				if ((this._NumeroDeTaxasAdm != value))
				{
					this._NumeroDeTaxasAdm = value;
					this.SendPropertyChanged(Propriedades.NumeroDeTaxasAdm);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public int DiasVencimentoFaturas
		{
			get
			{
				return this._DiasVencimentoFaturas;
			}
			set
			{
				if ((this._DiasVencimentoFaturas != value))
				{
					this._DiasVencimentoFaturas = value;
					this.SendPropertyChanged(Propriedades.DiasVencimentoFaturas);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public string MetodoDeCalculoVencimentoFaturas
		{
			get
			{
				return this._MetodoDeCalculoVencimentoFaturas;
			}
			set
			{
				if ((string.Equals(this._MetodoDeCalculoVencimentoFaturas, value, StringComparison.Ordinal) == false))
				{
					this._MetodoDeCalculoVencimentoFaturas = value;
					this.SendPropertyChanged(Propriedades.MetodoDeCalculoVencimentoFaturas);
				}
			}
		}
		
		/// <summary>
		/// The lifted != treats two nulls as equal and treats null and a number as different. Null
		/// to 7 stores and notifies, null to null does nothing, and 7 back to null notifies again;
		/// a null is written to the database as NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<int> IdContaDebito
		{
			get
			{
				return this._IdContaDebito;
			}
			set
			{
				if ((this._IdContaDebito != value))
				{
					this._IdContaDebito = value;
					this.SendPropertyChanged(Propriedades.IdContaDebito);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<int> IdContaCreditoFornecedores
		{
			get
			{
				return this._IdContaCreditoFornecedores;
			}
			set
			{
				if ((this._IdContaCreditoFornecedores != value))
				{
					this._IdContaCreditoFornecedores = value;
					this.SendPropertyChanged(Propriedades.IdContaCreditoFornecedores);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<int> IdContaCreditoRebates
		{
			get
			{
				return this._IdContaCreditoRebates;
			}
			set
			{
				if ((this._IdContaCreditoRebates != value))
				{
					this._IdContaCreditoRebates = value;
					this.SendPropertyChanged(Propriedades.IdContaCreditoRebates);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<int> IdCentroDeCustos
		{
			get
			{
				return this._IdCentroDeCustos;
			}
			set
			{
				if ((this._IdCentroDeCustos != value))
				{
					this._IdCentroDeCustos = value;
					this.SendPropertyChanged(Propriedades.IdCentroDeCustos);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<int> IdUnidadeDeNegocio
		{
			get
			{
				return this._IdUnidadeDeNegocio;
			}
			set
			{
				if ((this._IdUnidadeDeNegocio != value))
				{
					this._IdUnidadeDeNegocio = value;
					this.SendPropertyChanged(Propriedades.IdUnidadeDeNegocio);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<int> IdContaDebitoValorNaoReembolsavel
		{
			get
			{
				return this._IdContaDebitoValorNaoReembolsavel;
			}
			set
			{
				if ((this._IdContaDebitoValorNaoReembolsavel != value))
				{
					this._IdContaDebitoValorNaoReembolsavel = value;
					this.SendPropertyChanged(Propriedades.IdContaDebitoValorNaoReembolsavel);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<int> IdCentroDeCustoValorNaoReembolsavel
		{
			get
			{
				return this._IdCentroDeCustoValorNaoReembolsavel;
			}
			set
			{
				if ((this._IdCentroDeCustoValorNaoReembolsavel != value))
				{
					this._IdCentroDeCustoValorNaoReembolsavel = value;
					this.SendPropertyChanged(Propriedades.IdCentroDeCustoValorNaoReembolsavel);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public System.Nullable<int> IdTipoDeEntrada
		{
			get
			{
				return this._IdTipoDeEntrada;
			}
			set
			{
				if ((this._IdTipoDeEntrada != value))
				{
					this._IdTipoDeEntrada = value;
					this.SendPropertyChanged(Propriedades.IdTipoDeEntrada);
				}
			}
		}
		
		/// <summary>
		/// Decimal equality ignores scale, so changing 10.0 to 10.00 leaves the stored value at
		/// 10.0 and raises no notification; only a numerically different discount is stored.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal DescontoContratualPecas
		{
			get
			{
				return this._DescontoContratualPecas;
			}
			set
			{
				if ((this._DescontoContratualPecas != value))
				{
					this._DescontoContratualPecas = value;
					this.SendPropertyChanged(Propriedades.DescontoContratualPecas);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute()]
		public decimal DescontoContratualServicos
		{
			get
			{
				return this._DescontoContratualServicos;
			}
			set
			{
				if ((this._DescontoContratualServicos != value))
				{
					this._DescontoContratualServicos = value;
					this.SendPropertyChanged(Propriedades.DescontoContratualServicos);
				}
			}
		}
		
		/// <summary>
		/// DbType declares the column as smallint, and LINQ to SQL converts the bool to and from
		/// that numeric type when reading and writing the row.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
		public bool IsNotificarFornecedores
		{
			get
			{
				return this._IsNotificarFornecedores;
			}
			set
			{
				if ((this._IsNotificarFornecedores != value))
				{
					this._IsNotificarFornecedores = value;
					this.SendPropertyChanged(Propriedades.IsNotificarFornecedores);
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="smallint")]
		public bool IsNomearXmlComChaveDeAcesso
		{
			get
			{
				return this._IsNomearXmlComChaveDeAcesso;
			}
			set
			{
				if ((this._IsNomearXmlComChaveDeAcesso != value))
				{
					this._IsNomearXmlComChaveDeAcesso = value;
					this.SendPropertyChanged(Propriedades.IsNomearXmlComChaveDeAcesso);
				}
			}
		}
	}
}
