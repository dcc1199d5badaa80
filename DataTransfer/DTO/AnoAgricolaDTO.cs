/*
 * Carries one agricultural year: start and end years with a formatted label, start and end dates,
 * an active flag and a TimeStamp.
 */
namespace DataTransfer.DTO
{
    public class AnoAgricolaDTO
    {
        public int AnoFinal { get; set; }
        public string AnoFormatado { get; set; }
        public int AnoInicial { get; set; }
        public bool Ativo { get; set; }
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
