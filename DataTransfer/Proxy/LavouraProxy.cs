/*
 * Flat record of a lavoura row: ids of its agricultural year, company, farm, crop, plot and cost
 * center, most beside a display name, plus area, harvested percentage and two active flags.
 */
namespace DataTransfer.Proxy
{
    public class LavouraProxy
    {
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public string Safra { get; set; }
        public int IdEmpresa { get; set; }
        public int IdFazenda { get; set; }
        public string NomeDaFazenda { get; set; }
        public int IdCultura { get; set; }
        public string NomeDaCultura { get; set; }
        /// <summary>
        /// Nullable, unlike the other ids, so a row need not point at a talhão.
        /// </summary>
        public int? IdTalhao { get; set; }
        public string CodigoDoTalhao { get; set; }
        public string NomeDoTalhao { get; set; }
        public decimal Area { get; set; }
        public decimal PercentagemColhida { get; set; }
        public int IdCentroDeCusto { get; set; }
        public bool IsLavouraAtiva { get; set; }
        public bool IsCentroDeCustoAtivo { get; set; }
    }
}
