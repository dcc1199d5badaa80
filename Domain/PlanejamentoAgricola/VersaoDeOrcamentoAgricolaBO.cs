/*
 * Budget version record naming an agricultural year and safra, with key and TimeStamp.
 */
namespace Domain.PlanejamentoAgricola
{
    public class VersaoDeOrcamentoAgricolaBO : Domain.BasicBO
    {
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public string Safra { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
