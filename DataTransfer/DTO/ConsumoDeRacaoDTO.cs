/*
 * Feed consumption at a reference date: the stock item, its storage place and cost centre, the
 * agricultural year, the head count, the per-animal consumption and the quantity.
 */
namespace DataTransfer.DTO
{
    public class ConsumoDeRacaoDTO
    {
        public decimal ConsumoPorAnimal { get; set; }
        public System.DateTime DataDeReferencia { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdCentroDeCusto { get; set; }
        public int IdItemDeEstoque { get; set; }
        public int IdLocalDeArmazenagem { get; set; }
        public int NumeroDeAnimais { get; set; }
        public decimal Quantidade { get; set; }
        public int Id { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
