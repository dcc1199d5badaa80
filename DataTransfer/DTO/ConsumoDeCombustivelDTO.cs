/*
 * Fuel consumption of one fixed-asset item, with its codes, description, unit of work, consumption
 * and value.
 */
namespace DataTransfer.DTO
{
    public class ConsumoDeCombustivelDTO
    {
        public string Codigo { get; set; }
        public string CodigoDeFrota { get; set; }
        public string Descricao { get; set; }
        public string UnidadeDeTrabalho { get; set; }

        public decimal Consumo { get; set; }
        /// <summary>
        /// Nullable readings, so an item without an hour meter or odometer leaves both null.
        /// </summary>
        public int? HorimetroOdometroFinal { get; set; }
        public int? HorimetroOdometroInicial { get; set; }
        public int IdItemDeImobilizado { get; set; }
        public decimal ValorTotalConsumo { get; set; }
    }
}
