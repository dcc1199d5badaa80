/*
 * Holds an accountant's registration: name, CPF or CNPJ, CRC number, contact details and address.
 * The municipality is referenced by IdMunicipio and is not loaded here. All fields are plain
 * strings with no format checks in this class.
 */
namespace Domain.IRPF
{
    public class ContabilistaBO : BasicBO
    {
        public bool Ativo { get; set; }
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public string Cnpj { get; set; }
        public string ComplementoDoEndereco { get; set; }
        public string Cpf { get; set; }
        public string Crc { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        public int IdMunicipio { get; set; }
        public string Logradouro { get; set; }
        public string Nome { get; set; }
        public string NumeroDoImovel { get; set; }
        public string Telefone { get; set; }
    }
}
