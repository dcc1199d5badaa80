/*
 * Describes a crop field in one agricultural year: farm, crop, optional plot, area, production,
 * harvested percentage, a coefficient and effective productivity. All of these are stored values;
 * nothing is derived here.
 */
namespace DataTransfer.DTO
{
    public class LavouraDTO
    {
        public int IdLavoura { get; set; }
        public int IdAnoAgricola { get; set; }
        public string Safra { get; set; }
        public int IdFazenda { get; set; }
        public string NomeDaFazenda { get; set; }
        public int IdCultura { get; set; }
        public string NomeDaCultura { get; set; }
        /// <summary>
        /// Nullable, so a field need not be tied to a plot.
        /// </summary>
        public int? IdTalhao { get; set; }
        public string CodigoTalhao { get; set; }
        public string NomeDoTalhao { get; set; }
        public decimal Area { get; set; }
        public decimal Producao { get; set; }
        public decimal PercentagemColhida { get; set; }
        public decimal Coeficiente { get; set; }
        public decimal ProdutividadeEfetiva { get; set; }
    }
}
