/*
 * Production by type for one agricultural year, crop season text and farm.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeProducaoPorTipoDTO
    {
        public int IdAnoAgricola { get; set; }
        public string Safra { get; set; }
        public int IdFazenda { get; set; }

    }
}
