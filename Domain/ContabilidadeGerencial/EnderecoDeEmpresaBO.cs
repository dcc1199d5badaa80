/*
 * Holds a company address as a flat record with its own Id, TimeStamp and company id. It has the
 * same address fields as EmpresaBO.Endereco, but no municipality object, no one-line text and no
 * change notification.
 */
namespace Domain.ContabilidadeGerencial
{
    public class EnderecoDeEmpresaBO
    {
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public string Complemento { get; set; }
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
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
        public byte[] TimeStamp { get; set; }
    }
}
