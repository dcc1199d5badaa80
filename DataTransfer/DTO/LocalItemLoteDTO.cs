/*
 * Keys a stock position by place, item and lot number.
 */
namespace DataTransfer.DTO
{
    public class LocalItemLoteDTO
    {
        public int IdLocal { get; set; }
        public int IdItem { get; set; }
        public string NumeroDoLote { get; set; }
    }
}
