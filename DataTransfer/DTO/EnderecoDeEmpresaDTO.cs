/*
 * Holds a company address: street, number, complement, district, postal code, and the city's id
 * and name. It also holds the state abbreviation and the IBGE state and city codes as strings,
 * with a row timestamp.
 */
namespace DataTransfer.DTO
{
    public class EnderecoDeEmpresaDTO
    {
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public string CodigoIbgeDoEstado { get; set; }
        public string CodigoIbgeDoMunicipio { get; set; }
        public string Complemento { get; set; }
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public int IdMunicipio { get; set; }
        public string Logradouro { get; set; }
        public string NomeDoMunicipio { get; set; }
        public string Numero { get; set; }
        public string SiglaDoEstado { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
