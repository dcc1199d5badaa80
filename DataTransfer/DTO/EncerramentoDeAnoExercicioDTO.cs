/*
 * Holds one company's closing status for an agricultural year, with the company's name.
 */
namespace DataTransfer.DTO
{
    public class EncerramentoDeAnoExercicioDTO
    {
        public int IdAnoAgricola { get; set; }
        public int IdEmpresa { get; set; }
        public string Situacao { get; set; }
        public string NomeDaEmpresa { get; set; }
    }
}
