/*
 * Maps one row of the ClienteFornecedor table to a LINQ to SQL entity derived from BasicEntity,
 * with one column property per field. Each setter compares the incoming value with its backing
 * field and only then stores it and calls OnPropertyChanged with the matching PropertyNames
 * member, so assigning an equal value is silent. Cnpj, Cpf and Cep strip separator characters
 * before storing and ignore null. The bool flags are stored as int or smallint columns, and
 * TimeStamp is the version column used for concurrency checks.
 */
using System;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using Domain.entity;

namespace DataAccess.Entity
{

	/// <summary>
	/// Columns below declare no Name, so LINQ to SQL uses each property's name as the column name
	/// in this table.
	/// </summary>
	[Table(Name = "ClienteFornecedor")]
	public class ClienteFornecedorEntity : BasicEntity
	{
		/// <summary>
		/// Hiding backing fields from debugger views leaves only the properties visible when
		/// inspecting an instance; cnpj, cpf and cep lack this attribute and still appear.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int id;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] timeStamp;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string nome;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string nomeFantasia;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool juridica;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string rg;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string inscricaoEstadual;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string logradouro;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string numero;
		/// <summary>
		/// IsDbGenerated makes the database assign this key on insert, and LINQ to SQL writes the
		/// generated value back through this setter after the insert.
		/// </summary>
		[Column(IsPrimaryKey = true, IsDbGenerated = true)]
		public override int Id
		{
			get => this.id;
			set
			{
				// The inequality guard gives the pattern every setter here follows: with no
				// change, neither the field nor the notification is touched.
				if (this.id != value)
				{
					this.id = value;
					this.OnPropertyChanged(PropertyNames.Id);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string complemento;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int idMunicipio;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string email;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string emailNotificacaoPagamentos;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string telefone;
		/// <summary>
		/// As the version column, LINQ to SQL includes this value in update and delete checks, so a
		/// row changed by someone else since loading fails to save instead of being overwritten.
		/// </summary>
		[Column(IsVersion = true)]
		public override byte[] TimeStamp
		{
			get => this.timeStamp;
			set
			{
				// object.Equals on two byte arrays compares references, not contents, so assigning
				// a new array holding the same bytes still counts as a change and notifies.
				if (!object.Equals(this.timeStamp, value))
				{
					this.timeStamp = value;
					this.OnPropertyChanged(PropertyNames.TimeStamp);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string fax;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string telefone1;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool isCliente;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool isFornecedor;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool isFuncionario;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool ativo;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? idContaCliente;
		[Column]
		public string Nome
		{
			get => this.nome;
			set
			{
				// Ordinal comparison is case-sensitive and treats null and "" as different, so
				// changing "Ana" to "ANA", or null to "", raises the notification.
				if (!string.Equals(this.nome, value, StringComparison.Ordinal))
				{
					this.nome = value;
					this.OnPropertyChanged(PropertyNames.Nome);
				}
			}
		}
		[Column]
		public string NomeFantasia
		{
			get => this.nomeFantasia;
			set
			{
				if (!string.Equals(this.nomeFantasia, value, StringComparison.Ordinal))
				{
					this.nomeFantasia = value;
					this.OnPropertyChanged(PropertyNames.NomeFantasia);
				}
			}
		}
		/// <summary>
		/// DbType "int" stores this bool in an integer column rather than bit.
		/// </summary>
		[Column(DbType = "int")]
		public bool Juridica
		{
			get => this.juridica;
			set
			{
				if (this.juridica != value)
				{
					this.juridica = value;
					this.OnPropertyChanged(PropertyNames.Juridica);
				}
			}
		}
		/// <summary>
		/// Starting at "" means the getter returns an empty string, not null, until a non-null
		/// value is assigned.
		/// </summary>
		private string cnpj = "";
		[Column]
		public string Cnpj
		{
			get
			{
				return this.cnpj;
			}
			set
			{
				// The comparison uses the raw input, before separators are removed, so assigning a
				// formatted form of the stored digits passes this check, stores the same digits
				// again and still notifies.
				if (!string.Equals(this.cnpj, value, StringComparison.Ordinal))
				{
					// A null assignment is dropped: the previous value stays and no notification
					// is raised, so this property cannot be cleared to null through the setter.
					if (value != null)
					{
						// Only '.', '/' and '-' are removed; spaces and other characters stay.
						// Example: "12.345.678/0001-90" becomes "12345678000190".
						this.cnpj = value.Replace(".", "").Replace("/", "").Replace("-", "");
						this.OnPropertyChanged(PropertyNames.Cnpj);
					}
				}
			}
		}
		private string cpf = "";
		[Column]
		public string Cpf
		{
			get
			{
				return this.cpf;
			}
			set
			{
				if (!string.Equals(this.cpf, value, StringComparison.Ordinal))
				{
					if (value != null)
					{
						// Unlike Cnpj, '/' is kept here; only '.' and '-' are removed. Example:
						// "123.456.789-09" becomes "12345678909".
						this.cpf = value.Replace(".", "").Replace("-", "");
						this.OnPropertyChanged(PropertyNames.Cpf);
					}
				}
			}
		}
		[Column]
		public string Rg
		{
			get => this.rg;
			set
			{
				if (!string.Equals(this.rg, value, StringComparison.Ordinal))
				{
					this.rg = value;
					this.OnPropertyChanged(PropertyNames.Rg);
				}
			}
		}
		[Column]
		public string InscricaoEstadual
		{
			get => this.inscricaoEstadual;
			set
			{
				if (!string.Equals(this.inscricaoEstadual, value, StringComparison.Ordinal))
				{
					this.inscricaoEstadual = value;
					this.OnPropertyChanged(PropertyNames.InscricaoEstadual);
				}
			}
		}
		[Column]
		public string Logradouro
		{
			get => this.logradouro;
			set
			{
				if (!string.Equals(this.logradouro, value, StringComparison.Ordinal))
				{
					this.logradouro = value;
					this.OnPropertyChanged(PropertyNames.Logradouro);
				}
			}
		}
		[Column]
		public string Numero
		{
			get => this.numero;
			set
			{
				if (!string.Equals(this.numero, value, StringComparison.Ordinal))
				{
					this.numero = value;
					this.OnPropertyChanged(PropertyNames.Numero);
				}
			}
		}
		[Column]
		public string Complemento
		{
			get => this.complemento;
			set
			{
				if (!string.Equals(this.complemento, value, StringComparison.Ordinal))
				{
					this.complemento = value;
					this.OnPropertyChanged(PropertyNames.Complemento);
				}
			}
		}
		/// <summary>
		/// A plain int, so a missing value reads as 0 rather than null, unlike the nullable Id
		/// columns further down.
		/// </summary>
		[Column]
		public int IdMunicipio
		{
			get => this.idMunicipio;
			set
			{
				if (this.idMunicipio != value)
				{
					this.idMunicipio = value;
					this.OnPropertyChanged(PropertyNames.IdMunicipio);
				}
			}
		}
		private string cep = "";
		[Column]
		public string Cep
		{
			get
			{
				return this.cep;
			}
			set
			{
				if (!string.Equals(this.cep, value, StringComparison.Ordinal))
				{
					if (value != null)
					{
						// Only '-' is removed. Example: "01310-100" becomes "01310100"; a value
						// without the hyphen is stored unchanged.
						this.cep = value.Replace("-", "");
						this.OnPropertyChanged(PropertyNames.Cep);
					}
				}
			}
		}
		[Column]
		public string Email
		{
			get => this.email;
			set
			{
				if (!string.Equals(this.email, value, StringComparison.Ordinal))
				{
					this.email = value;
					this.OnPropertyChanged(PropertyNames.Email);
				}
			}
		}
		[Column]
		public string EmailNotificacaoPagamentos
		{
			get => this.emailNotificacaoPagamentos;
			set
			{
				if (!string.Equals(this.emailNotificacaoPagamentos, value, StringComparison.Ordinal))
				{
					this.emailNotificacaoPagamentos = value;
					this.OnPropertyChanged(PropertyNames.EmailNotificacaoPagamentos);
				}
			}
		}
		[Column]
		public string Telefone
		{
			get => this.telefone;
			set
			{
				if (!string.Equals(this.telefone, value, StringComparison.Ordinal))
				{
					this.telefone = value;
					this.OnPropertyChanged(PropertyNames.Telefone);
				}
			}
		}
		[Column]
		public string Fax
		{
			get => this.fax;
			set
			{
				if (!string.Equals(this.fax, value, StringComparison.Ordinal))
				{
					this.fax = value;
					this.OnPropertyChanged(PropertyNames.Fax);
				}
			}
		}
		[Column]
		public string Telefone1
		{
			get => this.telefone1;
			set
			{
				if (!string.Equals(this.telefone1, value, StringComparison.Ordinal))
				{
					this.telefone1 = value;
					this.OnPropertyChanged(PropertyNames.Telefone1);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string telefone2 = "";
		[Column]
		public string Telefone2
		{
			get => this.telefone2;
			set
			{
				if (!string.Equals(this.telefone2, value, StringComparison.Ordinal))
				{
					this.telefone2 = value;
					this.OnPropertyChanged(PropertyNames.Telefone2);
				}
			}
		}
		/// <summary>
		/// The IsCliente, IsFornecedor and IsFuncionario flags are separate columns with no check
		/// between them, so any combination, including all true or all false, can be stored.
		/// </summary>
		[Column(DbType = "int")]
		public bool IsCliente
		{
			get => this.isCliente;
			set
			{
				if (this.isCliente != value)
				{
					this.isCliente = value;
					this.OnPropertyChanged(PropertyNames.IsCliente);
				}
			}
		}
		[Column(DbType = "int")]
		public bool IsFornecedor
		{
			get => this.isFornecedor;
			set
			{
				if (this.isFornecedor != value)
				{
					this.isFornecedor = value;
					this.OnPropertyChanged(PropertyNames.IsFornecedor);
				}
			}
		}
		[Column(DbType = "int")]
		public bool IsFuncionario
		{
			get => this.isFuncionario;
			set
			{
				if (this.isFuncionario != value)
				{
					this.isFuncionario = value;
					this.OnPropertyChanged(PropertyNames.IsFuncionario);
				}
			}
		}
		/// <summary>
		/// Stored as an int column like the other flags above.
		/// </summary>
		[Column(DbType = "int")]
		public bool Ativo
		{
			get => this.ativo;
			set
			{
				if (this.ativo != value)
				{
					this.ativo = value;
					this.OnPropertyChanged(PropertyNames.Ativo);
				}
			}
		}
		[Column]
		public int? IdContaCliente
		{
			get => this.idContaCliente;
			set
			{
				// Nullable.Equals treats two nulls as equal and null versus any number as
				// different, so setting null over 5 notifies while null over null does not.
				if (!Nullable.Equals(this.idContaCliente, value))
				{
					this.idContaCliente = value;
					this.OnPropertyChanged(PropertyNames.IdContaCliente);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? idContaFornecedor;
		[Column]
		public int? IdContaFornecedor
		{
			get => this.idContaFornecedor;
			set
			{
				if (!Nullable.Equals(this.idContaFornecedor, value))
				{
					this.idContaFornecedor = value;
					this.OnPropertyChanged(PropertyNames.IdContaFornecedor);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? idContaFuncionario;
		[Column]
		public int? IdContaFuncionario
		{
			get => this.idContaFuncionario;
			set
			{
				if (!Nullable.Equals(this.idContaFuncionario, value))
				{
					this.idContaFuncionario = value;
					this.OnPropertyChanged(PropertyNames.IdContaFuncionario);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string bairro;
		[Column]
		public string Bairro
		{
			get => this.bairro;
			set
			{
				if (!string.Equals(this.bairro, value, StringComparison.Ordinal))
				{
					this.bairro = value;
					this.OnPropertyChanged(PropertyNames.Bairro);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string inscricaoMunicipal;
		[Column]
		public string InscricaoMunicipal
		{
			get => this.inscricaoMunicipal;
			set
			{
				if (!string.Equals(this.inscricaoMunicipal, value, StringComparison.Ordinal))
				{
					this.inscricaoMunicipal = value;
					this.OnPropertyChanged(PropertyNames.InscricaoMunicipal);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string formaDeLancamentoDosRebates;
		[Column]
		public string FormaDeLancamentoDosRebates
		{
			get => this.formaDeLancamentoDosRebates;
			set
			{
				if (!string.Equals(this.formaDeLancamentoDosRebates, value, StringComparison.Ordinal))
				{
					this.formaDeLancamentoDosRebates = value;
					this.OnPropertyChanged(PropertyNames.FormaDeLancamentoDosRebates);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal percentagemDeRebateMateriais;
		[Column]
		public decimal PercentagemDeRebateMateriais
		{
			get => this.percentagemDeRebateMateriais;
			set
			{
				// decimal.Equals compares numeric value and ignores scale, so assigning 1.00m over
				// 1.0m is treated as no change and the stored value keeps its original scale.
				if (!decimal.Equals(this.percentagemDeRebateMateriais, value))
				{
					this.percentagemDeRebateMateriais = value;
					this.OnPropertyChanged(PropertyNames.PercentagemDeRebateMateriais);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal percentagemDeRebateServicos;
		[Column]
		public decimal PercentagemDeRebateServicos
		{
			get => this.percentagemDeRebateServicos;
			set
			{
				if (!decimal.Equals(this.percentagemDeRebateServicos, value))
				{
					this.percentagemDeRebateServicos = value;
					this.OnPropertyChanged(PropertyNames.PercentagemDeRebateServicos);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? idModeloNFServicos;
		[Column]
		public int? IdModeloNFServicos
		{
			get => this.idModeloNFServicos;
			set
			{
				if (!Nullable.Equals(this.idModeloNFServicos, value))
				{
					this.idModeloNFServicos = value;
					this.OnPropertyChanged(PropertyNames.IdModeloNFServicos);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private decimal taxaDeAdministracao;
		[Column]
		public decimal TaxaDeAdministracao
		{
			get => this.taxaDeAdministracao;
			set
			{
				// Same value-only decimal comparison as the rebate percentages: 2.5m and 2.50m
				// count as equal.
				if (!decimal.Equals(this.taxaDeAdministracao, value))
				{
					this.taxaDeAdministracao = value;
					this.OnPropertyChanged(PropertyNames.TaxaDeAdministracao);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string formaDeCobranca;
		[Column]
		public string FormaDeCobranca
		{
			get => this.formaDeCobranca;
			set
			{
				if (!string.Equals(this.formaDeCobranca, value, StringComparison.Ordinal))
				{
					this.formaDeCobranca = value;
					this.OnPropertyChanged(PropertyNames.FormaDeCobranca);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? idContaDeReceita;
		[Column]
		public int? IdContaDeReceita
		{
			get => this.idContaDeReceita;
			set
			{
				if (!Nullable.Equals(this.idContaDeReceita, value))
				{
					this.idContaDeReceita = value;
					this.OnPropertyChanged(PropertyNames.IdContaDeReceita);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? idUnidadeDeNegocio;
		[Column]
		public int? IdUnidadeDeNegocio
		{
			get => this.idUnidadeDeNegocio;
			set
			{
				if (!Nullable.Equals(this.idUnidadeDeNegocio, value))
				{
					this.idUnidadeDeNegocio = value;
					this.OnPropertyChanged(PropertyNames.IdUnidadeDeNegocio);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string emailNFe;
		[Column]
		public string EmailNFe
		{
			get => this.emailNFe;
			set
			{
				if (!string.Equals(this.emailNFe, value, StringComparison.Ordinal))
				{
					this.emailNFe = value;
					this.OnPropertyChanged(PropertyNames.EmailNFe);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string pais;
		[Column]
		public string Pais
		{
			get => this.pais;
			set
			{
				if (!string.Equals(this.pais, value, StringComparison.Ordinal))
				{
					this.pais = value;
					this.OnPropertyChanged(PropertyNames.Pais);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool isProtestar;
		/// <summary>
		/// DbType "smallint" maps this bool to a smallint column, not the int used by IsCliente,
		/// IsFornecedor, IsFuncionario, Ativo and Juridica.
		/// </summary>
		[Column(DbType = "smallint")]
		public bool IsProtestar
		{
			get => this.isProtestar;
			set
			{
				if (this.isProtestar != value)
				{
					this.isProtestar = value;
					this.OnPropertyChanged(PropertyNames.IsProtestar);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int diasProtesto;
		/// <summary>
		/// The property is a C# int but the column is smallint, so only values from -32768 to 32767
		/// fit the database column.
		/// </summary>
		[Column(DbType = "smallint")]
		public int DiasProtesto
		{
			get => this.diasProtesto;
			set
			{
				if (this.diasProtesto != value)
				{
					this.diasProtesto = value;
					this.OnPropertyChanged(PropertyNames.DiasProtesto);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool isEnvioAutomaticoNFSe;
		/// <summary>
		/// Another bool stored as smallint, like IsProtestar.
		/// </summary>
		[Column(DbType = "smallint")]
		public bool IsEnvioAutomaticoNFSe
		{
			get => this.isEnvioAutomaticoNFSe;
			set
			{
				if (this.isEnvioAutomaticoNFSe != value)
				{
					this.isEnvioAutomaticoNFSe = value;
					this.OnPropertyChanged(PropertyNames.IsEnvioAutomaticoNFSe);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string inscricaoSuframa;
		[Column]
		public string InscricaoSuframa
		{
			get => this.inscricaoSuframa;
			set
			{
				if (!string.Equals(this.inscricaoSuframa, value, StringComparison.Ordinal))
				{
					this.inscricaoSuframa = value;
					this.OnPropertyChanged(PropertyNames.InscricaoSuframa);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string chavesPix;
		[Column]
		public string ChavesPix
		{
			get => this.chavesPix;
			set
			{
				if (!string.Equals(this.chavesPix, value, StringComparison.Ordinal))
				{
					this.chavesPix = value;
					this.OnPropertyChanged(PropertyNames.ChavesPix);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int? idBancoPix;
		/// <summary>
		/// Nullable like the other Id columns here, so null is a distinct value from 0 for the
		/// change check.
		/// </summary>
		[Column]
		public int? IdBancoPix
		{
			get => this.idBancoPix;
			set
			{
				if (!Nullable.Equals(this.idBancoPix, value))
				{
					this.idBancoPix = value;
					this.OnPropertyChanged(PropertyNames.IdBancoPix);
				}
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string tipoDeChavePix;
		[Column]
		public string TipoDeChavePix
		{
			get => this.tipoDeChavePix;
			set
			{
				// Ordinal, case-sensitive comparison as in the other string setters; no trimming
				// or normalisation is applied to this value before storing.
				if (!string.Equals(this.tipoDeChavePix, value, StringComparison.Ordinal))
				{
					this.tipoDeChavePix = value;
					this.OnPropertyChanged(PropertyNames.TipoDeChavePix);
				}
			}
		}
	}
}
