/*
 * Lists a farm's plots for one agricultural year, each with its code, name, usable area and the
 * planted area in the summer, second-crop and winter seasons.
 */
namespace DataTransfer.DTO
{
    public class AreaDePlantioPorTalhaoDTO
    {
        public int IdAnoAgricola { get; set; }
        public int IdFazenda { get; set; }
        public System.Collections.Generic.List<Talhao> Talhoes { get; set; }

        public class Talhao
        {
            public int Id { get; set; }
            public string Codigo { get; set; }
            public string Nome { get; set; }
            public decimal AreaUtil { get; set; }
            public decimal AreaDePlantioVerao { get; set; }
            public decimal AreaDePlantioSafrinha { get; set; }
            public decimal AreaDePlantioInverno { get; set; }
        }
    }
}
