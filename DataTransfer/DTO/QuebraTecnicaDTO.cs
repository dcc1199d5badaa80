/*
 * A technical loss entry for a stock item at a storage location and lot on a date. The loss is
 * given both as a percentage and as a quantity, with a TimeStamp carried along.
 */
namespace DataTransfer.DTO
{
    public class QuebraTecnicaDTO
    {
        public System.DateTime Data { get; set; }
        public int Id { get; set; }
        public int IdItemDeEstoque { get; set; }
        public int IdLocalDeArmazenagem { get; set; }
        public string NumeroDoLote { get; set; }
        public decimal Percentagem { get; set; }
        public decimal Quantidade { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
