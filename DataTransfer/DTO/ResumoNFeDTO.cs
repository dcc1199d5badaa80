/*
 * Holds the summary of an electronic invoice (NF-e): issuer identity, access key, NSU, protocol,
 * value and dates, plus raw row-version bytes.
 */
namespace DataTransfer.DTO
{
    public class ResumoNFeDTO
    {
        public string ChaveDeAcesso { get; set; }
        public string Cnpj { get; set; }
        public string CnpjCpfDestinatario { get; set; }
        /// <summary>
        /// CodigoManifestacao, SituacaoNFe and TipoDeOperacao are plain ints; nothing here maps
        /// them to names or checks their range.
        /// </summary>
        public int CodigoManifestacao { get; set; }
        public string Cpf { get; set; }
        public System.DateTime DataDeEmissao { get; set; }
        public System.DateTime? DataDeEntrada { get; set; }
        public System.DateTime DataDoRecebimento { get; set; }
        public string DigestValue { get; set; }
        public int Id { get; set; }
        public string InscricaoEstadual { get; set; }
        public string Nsu { get; set; }
        public string NumeroDoProtocolo { get; set; }
        public string RazaoSocial { get; set; }
        public int SituacaoNFe { get; set; }
        public byte[] TimeStamp { get; set; }
        public int TipoDeOperacao { get; set; }
        public decimal Valor { get; set; }
    }
}
