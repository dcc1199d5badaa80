/*
 * Ties part of a weighing to a document: the weight linked, and the document's id, type, number
 * and reference date.
 */
namespace DataTransfer.DTO
{
    public class VinculoDePesagemDTO
    {
        public System.DateTime DataDeReferencia { get; set; }
        public int IdDocumento { get; set; }
        public int IdPesagem { get; set; }
        public string NumeroDoDocumento { get; set; }
        public decimal PesoVinculado { get; set; }
        public string TipoDeDocumento { get; set; }
    }
}
