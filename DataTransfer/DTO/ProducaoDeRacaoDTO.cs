/*
 * Feed production totals for one stock item: the number of batches run and the quantity produced.
 */
namespace DataTransfer.DTO
{
    public class ProducaoDeRacaoDTO
    {
        public int IdItemDeEstoque { get; set; }
        public int NumeroDeBateladas { get; set; }
        public decimal QuantidadeProduzida { get; set; }
    }
}
