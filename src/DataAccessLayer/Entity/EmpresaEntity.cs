using System;
using System.Data.Linq.Mapping;
namespace DataAccess.Entity
{
	// This attribute associates this class with a table in the database
	[Table(Name = "Empresa")]
	public class EmpresaEntity : Domain.entity.BasicEntity
	{
		/// <summary>
    	/// Chave primária da tabela EmpresaEntity.
    	/// </summary>
		[Column(IsPrimaryKey = true, IsDbGenerated = true)]
		public override int Id { get => base.Id; set => base.Id = value; }

    	/// <summary>
		/// Timestamp da Classe EmpresaEntity.
		/// </summary>
		[Column(IsVersion=true)]
		public override Byte[] TimeStamp { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade Nome da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public String Nome { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade Natureza da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public String Natureza { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade CnpjCpf da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public String CnpjCpf { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade CpfProdutorRural da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public String CpfProdutorRural { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade Ativa da Tabela EmpresaEntity.
		/// </summary>
		[Column(DbType = "smallint")] 
		public Boolean Ativa { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade RazaoSocial da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public String RazaoSocial { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade Logotipo da Tabela EmpresaEntity.
		/// </summary>
		[Column(DbType = "image")] 
		public Byte[] Logotipo { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade SerieNFServicos da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public String SerieNFServicos { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade MunicipioNFSe da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public String MunicipioNFSe { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade OptanteSimplesNacional da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public String OptanteSimplesNacional { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade NaturezaTributacaoMunicipal da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public Int32? NaturezaTributacaoMunicipal { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade IdRegimeTributacaoMunicipal da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public Int32? IdRegimeTributacaoMunicipal { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade IncentivadorCultural da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public String IncentivadorCultural { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade NumeroCertificadoNFSe da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public String NumeroCertificadoNFSe { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade AtividadePrincipal da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public String AtividadePrincipal { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade Telefone da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public String Telefone { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade Email da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public String Email { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade NomeCertificadoNFe da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public String NomeCertificadoNFe { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade CodigoRegimeTributario da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public Int32 CodigoRegimeTributario { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade ControlarComprasPorEmpenho da Tabela EmpresaEntity.
		/// </summary>
		[Column(DbType = "smallint")] 
		public Boolean ControlarComprasPorEmpenho { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade IdEmpresaPrincipal da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public Int32? IdEmpresaPrincipal { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade UrlWebServiceNFSe da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public String UrlWebServiceNFSe { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade UrlWebServiceHomologacaoNFSe da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public String UrlWebServiceHomologacaoNFSe { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade SenhaWebServiceNFSe da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public String SenhaWebServiceNFSe { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade IsPossuiIncentivoFiscalMunicipio da Tabela EmpresaEntity.
		/// </summary>
		[Column(DbType = "smallint")] 
		public Boolean IsPossuiIncentivoFiscalMunicipio { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade IsAmbienteDeProducaoNFSe da Tabela EmpresaEntity.
		/// </summary>
		[Column(DbType = "smallint")] 
		public Boolean IsAmbienteDeProducaoNFSe { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade NumeroCertificadoCTe da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public String NumeroCertificadoCTe { get; set; }

		/// <summary>
		/// Columa Mapeanda para a Propriedade Rntrc da Tabela EmpresaEntity.
		/// </summary>
		[Column] 
		public String Rntrc { get; set; }
	}
}
