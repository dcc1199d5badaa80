/*
 * Holds one agricultural year: its start and end years and dates, a formatted label and whether it
 * is active.
 */
namespace Domain.ContabilidadeGerencial
{
    public class AnoAgricolaBO : BasicBO
    {
        public int AnoFinal { get; set; }
        public string AnoFormatado { get; set; }
        public int AnoInicial { get; set; }
        public bool Ativo { get; set; }
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
    }
}
