namespace DataTransfer.DTO
{
    public class AnoAgricolaDTO
    {
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public int Id { get; set; }
    }
}
