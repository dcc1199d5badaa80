/*
 * Selection for agricultural costs: one agricultural year, crop and currency, a list of cost
 * centres, and text criteria and ordering.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeCustosAgricolasDTO
    {
        public int IdAnoAgricola { get; set; }
        public int IdCultura { get; set; }
        /// <summary>
        /// Starts null, so check it before adding ids.
        /// </summary>
        public System.Collections.Generic.List<int> IdsCentrosDeCustos { get; set; }
        public string CriterioDeApuracao { get; set; }
        public string CriterioDeCalculoDaProducao { get; set; }
        public int IdMoeda { get; set; }
        public bool IncluirContasSemMovimentacao { get; set; }
        public string Ordem { get; set; }
    }
}
