/*
 * Pairs a stock key (place, item and lot) with a start date and a lowest and highest id.
 */
namespace DataTransfer.DTO
{
    public class LogEstoqueDTO
    {
        public int IdLocal { get; set; }
        public int IdItem { get; set; }
        public string NumeroDoLote { get; set; }
        public System.DateTime DataInicial { get; set; }
        public int MenorId { get; set; }
        public int MaiorId { get; set; }
    }
}
