/*
 * Weighings and vaccinations between two dates, optionally narrowed to one livestock place, which
 * stays null when unset.
 */
namespace DataTransfer.DTO
{
    public class FiltroDePesagensVacinacoesDTO
    {
        public System.DateTime DataInicial { get; set; }
        public System.DateTime DataFinal { get; set; }
        public int? IdLocalDePecuaria { get; set; }
    }
}
