/*
 * Holds a company with its addresses and the ids of the users allowed to work with it.
 * AdicionaEnderecos loads addresses together with their place names: for each address it fills a
 * missing municipality, and that municipality's missing state, from the repositories, then appends
 * it. EnderecoDaSede and each address's one-line text read those loaded objects. The constructor
 * copies the company's Id into every address's IdEmpresa whenever Id raises a change. AsEmpresaDTO
 * hands out only the id and name. System.Linq supplies the Where used in the one-line address
 * text.
 */
using System.Linq;
namespace Domain.ContabilidadeGerencial
{
    public class EmpresaBO : BasicBO
    {
        /// <summary>
        /// Returns the first address flagged IsSede, or null when none is. If several are flagged,
        /// the earliest added wins, since List.Find scans in order.
        /// </summary>
        public Endereco EnderecoDaSede => Enderecos.Find(e => e.IsSede);
        /// <summary>
        /// Addresses added straight to this list, rather than through AdicionaEnderecos, skip the
        /// municipality and state lookup.
        /// </summary>
        public System.Collections.Generic.List<Endereco> Enderecos { get; set; } = new System.Collections.Generic.List<Endereco>();
        /// <summary>Adds the company's addresses, each with its municipality and the municipality's state (read as the company is loaded).</summary>
        public void AdicionaEnderecos(System.Collections.Generic.IEnumerable<Endereco> itens)
        {
            // Both repositories are created once per call and shared by every address in the
            // batch.
            var municipios = new global::DataAccess.Repository.MunicipioRepository();
            var estados = new global::DataAccess.Repository.UnidadeDaFederacaoRepository();
            foreach (var endereco in itens)
            {
                // An address that already carries its Municipio keeps it; only a missing one is
                // looked up by IdMunicipio.
                endereco.Municipio = endereco.Municipio ?? municipios.ConsultaMunicipio(endereco.IdMunicipio);
                // When the municipality is still null, the state step is skipped, so the address
                // ends up with neither. An existing Estado is never replaced.
                if (endereco.Municipio != null && endereco.Municipio.Estado == null) endereco.Municipio.Estado = estados.ConsultaUnidade(endereco.Municipio.IdEstado);
                // IdEmpresa is not set here. The constructor's handler sets it only when Id raises
                // a change, so addresses appended after that keep the IdEmpresa they came with.
                Enderecos.Add(endereco);
            }
        }
        public System.Collections.Generic.List<int> IdsUsuariosAutorizados { get; set; } = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Appends the ids as given, keeping duplicates, with no check against existing entries.
        /// </summary>
        public void AdicionaUsuariosAutorizados(System.Collections.Generic.IEnumerable<int> itens) => IdsUsuariosAutorizados.AddRange(itens);
        public EmpresaBO()
        {
            // the key given on insert goes to the items, whose entities take it through BOChanged
            PropertyChanged += (s, e) => { if (e.PropertyName == "Id") { Enderecos.ForEach(i => i.IdEmpresa = Id); } };
        }
        /// <summary>
        /// Builds a new DTO on each read, carrying only Id and Nome.
        /// </summary>
        public DataTransfer.DTO.EmpresaDTO AsEmpresaDTO => new DataTransfer.DTO.EmpresaDTO { Id = Id, Nome = Nome };
        public bool Ativa { get; set; }
        public string AtividadePrincipal { get; set; }
        public string CnpjCpf { get; set; }
        /// <summary>The CNPJ/CPF's digits only (what the NF-e summaries and exports compare it with).</summary>
        public string CnpjCpfSemFormatacao => global::Infra.TypeExtension.StringExtension.RemoveNonNumericChars(CnpjCpf);
        /// <summary>A person (CPF, 11 digits) rather than a company (CNPJ).</summary>
        public bool IsFisica => CnpjCpfSemFormatacao?.Length == 11;
        public int CodigoRegimeTributario { get; set; }
        public bool ControlarComprasPorEmpenho { get; set; }
        public string CpfProdutorRural { get; set; }
        public string Email { get; set; }
        public int? IdEmpresaPrincipal { get; set; }
        public int? IdRegimeTributacaoMunicipal { get; set; }
        public string IncentivadorCultural { get; set; }
        public bool IsAmbienteDeProducaoNFSe { get; set; }
        public bool IsPossuiIncentivoFiscalMunicipio { get; set; }
        public byte[] Logotipo { get; set; }
        public string MunicipioNFSe { get; set; }
        public string Natureza { get; set; }
        public int? NaturezaTributacaoMunicipal { get; set; }
        public string Nome { get; set; }
        public string NomeCertificadoNFe { get; set; }
        public string NumeroCertificadoCTe { get; set; }
        public string NumeroCertificadoNFSe { get; set; }
        public string OptanteSimplesNacional { get; set; }
        public string RazaoSocial { get; set; }
        public string Rntrc { get; set; }
        public string SenhaWebServiceNFSe { get; set; }
        public string SerieNFServicos { get; set; }
        public string Telefone { get; set; }
        public string UrlWebServiceHomologacaoNFSe { get; set; }
        public string UrlWebServiceNFSe { get; set; }

        /// <summary>
        /// One company address. Several role flags (seat, billing, delivery, correspondence,
        /// collection) can be set on the same address.
        /// </summary>
        public class Endereco : BasicBO
        {
            public string Bairro { get; set; }
            public string Cep { get; set; }
            public string Complemento { get; set; }
            private int idEmpresa;
            /// <summary>
            /// Unlike the other properties here, setting this raises a change notification named
            /// IdEmpresa, even when the value does not change.
            /// </summary>
            public int IdEmpresa { get => idEmpresa; set { idEmpresa = value; Notifica("IdEmpresa"); } }
            public int IdMunicipio { get; set; }
            public string InscricaoEstadual { get; set; }
            public bool IsCobranca { get; set; }
            public bool IsCorrespondencia { get; set; }
            public bool IsEntrega { get; set; }
            public bool IsFaturamento { get; set; }
            public bool IsSede { get; set; }
            public string Logradouro { get; set; }
            public string Numero { get; set; }
            public string Roteiro { get; set; }
            /// <summary>
            /// Filled by EmpresaBO.AdicionaEnderecos when missing. While it is null, the one-line
            /// text ends at the CEP. When it has no Estado, the text ends with the bare
            /// municipality name, with no " - " suffix.
            /// </summary>
            public Domain.Financeiro.MunicipioBO Municipio { get; set; }
            /// <summary>The address in one line, ending with its municipality and state ("Rua X, 10, Sala 2, Centro, CEP 85000-000, Cascavel - PR").</summary>
            public string EnderecoComMunicipioEEstado => string.Join(", ", new[] { Logradouro, Numero, Complemento, Bairro, string.IsNullOrWhiteSpace(Cep) ? null : "CEP " + Cep,
                Municipio == null ? null : Municipio.Nome + (Municipio.Estado == null ? "" : " - " + Municipio.Estado.Sigla) }.Where(p => !string.IsNullOrWhiteSpace(p)));
        }
    }
}
