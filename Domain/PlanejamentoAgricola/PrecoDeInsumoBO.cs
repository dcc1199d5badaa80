namespace Domain.PlanejamentoAgricola
{
    public class PrecoDeInsumoBO : Domain.BasicBO
    {
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
