namespace DataTransfer.DTO
{
    public class ImovelRuralDTO
    {

        public class Contraparte
        {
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
            public decimal PercentagemDeParticipacao { get; set; }
        }

        public class Exploracao
        {
            public int CodigoDoTipoDeExploracao { get; set; }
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
