/*
 * The same trial balance choices, keyed by agricultural year instead of dates; the company list
 * starts empty.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoBalancetePorAnoAgricolaDTO
    {
        public string CriterioDeApuracaoDoResultado { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdGrau { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
        public bool IncluirContasSemSaldo { get; set; }
    }
}
