/*
 * Holds a rural property with its address, registration numbers and two child lists: the companies
 * exploiting it over time, and its counterparts with their participation shares. Related records,
 * such as the municipality with its state, the state registration and the companies, are not
 * stored. They are queried from repositories whenever their properties are read. These properties
 * are marked JsonIgnore, so Newtonsoft.Json serializes only the keys and does not trigger those
 * queries.
 */
namespace Domain.Imobilizado
{
    public class ImovelRuralBO : Domain.BasicBO
    {
        public System.Collections.Generic.List<Domain.Imobilizado.ImovelRuralBO.Exploracao> Exploracoes { get; set; } = new System.Collections.Generic.List<Domain.Imobilizado.ImovelRuralBO.Exploracao>();
        public System.Collections.Generic.List<Domain.Imobilizado.ImovelRuralBO.Contraparte> Contrapartes { get; set; } = new System.Collections.Generic.List<Domain.Imobilizado.ImovelRuralBO.Contraparte>();
        public string Bairro { get; set; }
        public string Caepf { get; set; }
        public string Cep { get; set; }
        public string Complemento { get; set; }
        public string Endereco { get; set; }
        public int Id { get; set; }
        public int? IdInscricaoEstadual { get; set; }
        public int IdMunicipio { get; set; }
        public bool IsHabilitadoParaLancamentos { get; set; }
        public bool IsImovelPrincipalDaInscricao { get; set; }
        public string Matricula { get; set; }
        public string Nirf { get; set; }
        public string Nome { get; set; }
        public string Numero { get; set; }
        public byte[] TimeStamp { get; set; }
        /// <summary>The property's municipality, with its state.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public Domain.Financeiro.MunicipioBO Municipio
        {
            get
            {
                // Queries the municipality repository on every read. Nothing is cached in this
                // class, so repeated reads repeat the lookup.
                var municipio = new global::DataAccess.Repository.MunicipioRepository().ConsultaMunicipio(IdMunicipio);
                if (municipio != null && municipio.Estado == null) municipio.Estado = new global::DataAccess.Repository.UnidadeDaFederacaoRepository().ConsultaUnidade(municipio.IdEstado);
                return municipio;
            }
        }
        /// <summary>
        /// Returns null when IdInscricaoEstadual has no value. Otherwise it queries the attached
        /// Repositorio's InscricoesEstaduais, falling back to a new InscricaoEstadualRepository
        /// when either of those is null, and does so on every read.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Domain.Vendas.InscricaoEstadualBO InscricaoEstadual => IdInscricaoEstadual.HasValue ? (Repositorio?.InscricoesEstaduais ?? new global::DataAccess.Repository.InscricaoEstadualRepository()).Consulta(IdInscricaoEstadual.Value) : null;

        /// <summary>
        /// A counterpart of the property, with its type code, nature, CPF or CNPJ, name and
        /// participation share. It may also be tied to a registered company through IdEmpresa.
        /// </summary>
        public class Contraparte : Domain.BasicBO
        {
            public string Cnpj { get; set; }
            public int CodigoDoTipo { get; set; }
            public string Cpf { get; set; }
            public int Id { get; set; }
            public int? IdEmpresa { get; set; }
            public int IdImovel { get; set; }
            public string Natureza { get; set; }
            public string Nome { get; set; }
            public decimal PercentagemDeParticipacao { get; set; }
            public byte[] TimeStamp { get; set; }
            /// <summary>
            /// Returns null when IdEmpresa has no value. Otherwise it queries a new
            /// EmpresaRepository on each read, never the attached Repositorio.
            /// </summary>
            [Newtonsoft.Json.JsonIgnore]
            public Domain.ContabilidadeGerencial.EmpresaBO Empresa => IdEmpresa.HasValue ? new global::DataAccess.Repository.EmpresaRepository().ConsultaEmpresa(IdEmpresa.Value) : null;
        }

        /// <summary>
        /// A company's exploitation of the property from DataInicial, with a participation share.
        /// DataFinal may be null.
        /// </summary>
        public class Exploracao : Domain.BasicBO
        {
            public int CodigoDoTipoDeExploracao { get; set; }
            public System.DateTime? DataFinal { get; set; }
            public System.DateTime DataInicial { get; set; }
            public int Id { get; set; }
            public int IdEmpresa { get; set; }
            public int IdImovel { get; set; }
            public decimal PercentagemDeParticipacao { get; set; }
            public byte[] TimeStamp { get; set; }
            /// <summary>
            /// IdEmpresa is not nullable here, so every read performs a lookup with a new
            /// EmpresaRepository.
            /// </summary>
            [Newtonsoft.Json.JsonIgnore]
            public Domain.ContabilidadeGerencial.EmpresaBO Empresa => new global::DataAccess.Repository.EmpresaRepository().ConsultaEmpresa(IdEmpresa);
        }
    
        /// <summary>
        /// Recreates the list if it was set to null, then appends. The added items' IdImovel is
        /// left as given.
        /// </summary>
        public void AdicionaExploracoes(System.Collections.Generic.IEnumerable<Domain.Imobilizado.ImovelRuralBO.Exploracao> itens)
        {
            (Exploracoes ?? (Exploracoes = new System.Collections.Generic.List<Domain.Imobilizado.ImovelRuralBO.Exploracao>())).AddRange(itens);
        }
    
        /// <summary>
        /// Uses the same null-recreating append as AdicionaExploracoes, applied to the counterpart
        /// list.
        /// </summary>
        public void AdicionaContrapartes(System.Collections.Generic.IEnumerable<Domain.Imobilizado.ImovelRuralBO.Contraparte> itens)
        {
            (Contrapartes ?? (Contrapartes = new System.Collections.Generic.List<Domain.Imobilizado.ImovelRuralBO.Contraparte>())).AddRange(itens);
        }
    }
}
