/*
 * Carries a driver's name, two plates and a reference date.
 */
namespace DataTransfer.DTO
{
    public class MotoristaDTO
    {
        public System.DateTime DataDeReferencia { get; set; }
        public string Nome { get; set; }
        public string Placa1 { get; set; }
        public string Placa2 { get; set; }
    }
}
