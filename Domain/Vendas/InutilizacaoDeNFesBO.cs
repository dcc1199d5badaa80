/*
 * Records one request to invalidate a numbered NF-e range, from NumeroInicialNFe to NumeroFinalNFe
 * within a série and model, for the registration in IdInscricaoEstadual, with its justification
 * and XML.
 */
namespace Domain.Vendas
{
    public class InutilizacaoDeNFesBO : Domain.BasicBO
    {
        public string ArquivoXml { get; set; }
        public System.DateTime Data { get; set; }
        public int Id { get; set; }
        public int IdInscricaoEstadual { get; set; }
        public string Justificativa { get; set; }
        public string ModeloNFe { get; set; }
        public int NumeroFinalNFe { get; set; }
        public int NumeroInicialNFe { get; set; }
        public string SerieNFe { get; set; }
        public string Situacao { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
