/*
 * Selects one crop across several agricultural years; the year list starts null.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeCustosAgricolasPorSafraDTO
    {
        public int IdCultura { get; set; }
        public System.Collections.Generic.List<int> IdsAnosAgricolas { get; set; }
    }
}
