/*
 * The buying and selling rate of one currency on one date.
 */
namespace DataTransfer.DTO
{
    public class ValorDeMoedaDTO
    {
        public System.DateTime Data { get; set; }
        public int Id { get; set; }
        public int IdMoeda { get; set; }
        public decimal ValorCompra { get; set; }
        public decimal ValorVenda { get; set; }
    }
}
