/*
 * Holds one rural property in full: its identifying numbers, address, municipality, an optional
 * state registration link and two flags. Two lists tie it to other parties and to exploring
 * companies. Each Contraparte and each Exploracao carries IdImovel back to the property, along
 * with a participation percentage.
 */
namespace DataTransfer.DTO
{
    public class ImovelRuralDTO
    {
        public int Id { get; set; }
        public string Matricula { get; set; }
        public string Nirf { get; set; }
        public string Caepf { get; set; }
        /// <summary>
        /// Nullable, so a property need not belong to any registration, and
        /// IsImovelPrincipalDaInscricao is a separate stored flag that nothing here checks against
        /// it.
        /// </summary>
        public int? IdInscricaoEstadual { get; set; }
        public bool IsImovelPrincipalDaInscricao { get; set; }
        public bool IsHabilitadoParaLancamentos { get; set; }
        public string Nome { get; set; }
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public int IdMunicipio { get; set; }
        public string Cep { get; set; }
        public System.Collections.Generic.List<Contraparte> Contrapartes { get; set; }
        public System.Collections.Generic.List<Exploracao> Exploracoes { get; set; }

        public class Contraparte
        {
            /// <summary>
            /// Cnpj and Cpf are kept as separate strings beside a nullable IdEmpresa, and
            /// CodigoDoTipo and Natureza are stored as given with no validation here.
            /// </summary>
            public string Cnpj { get; set; }
            public string CnpjCpfDaEmpresa { get; set; }
            public int CodigoDoTipo { get; set; }
            public string Cpf { get; set; }
            public int Id { get; set; }
            public int? IdEmpresa { get; set; }
            public int IdImovel { get; set; }
            public string Natureza { get; set; }
            public string Nome { get; set; }
            public string NomeDaEmpresa { get; set; }
            /// <summary>
            /// Nothing here checks that the percentages across a property's lists add up to any
            /// total.
            /// </summary>
            public decimal PercentagemDeParticipacao { get; set; }
        }

        public class Exploracao
        {
            public int CodigoDoTipoDeExploracao { get; set; }
            /// <summary>
            /// A required start and an optional end, so an open-ended period keeps DataFinal null.
            /// </summary>
            public System.DateTime? DataFinal { get; set; }
            public System.DateTime DataInicial { get; set; }
            public int Id { get; set; }
            public int IdEmpresa { get; set; }
            public int IdImovel { get; set; }
            public string NomeDaEmpresa { get; set; }
            public decimal PercentagemDeParticipacao { get; set; }
        }
    }
}
