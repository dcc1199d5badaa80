/*
 * Records the voiding of a numbered run of electronic invoices for one company and state
 * registration. It gives the model, series, first and last number, a justification, a status and a
 * byte-array stamp.
 */
namespace DataTransfer.DTO
{
    public class InutilizacaoDeNFesDTO
    {
        public string CnpjCpf { get; set; }
        public System.DateTime Data { get; set; }
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public int IdInscricaoEstadual { get; set; }
        public string Justificativa { get; set; }
        public string ModeloNFe { get; set; }
        public string NomeDaEmpresa { get; set; }
        public string NumeroDaInscricaoEstadual { get; set; }
        /// <summary>
        /// The two numbers are stored separately, and no check here keeps the start at or below the
        /// end.
        /// </summary>
        public int NumeroFinalNFe { get; set; }
        public int NumeroInicialNFe { get; set; }
        public string SerieNFe { get; set; }
        public string Situacao { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
