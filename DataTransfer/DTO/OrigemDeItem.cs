/*
 * Ties an order item (IdOrdem, IdItemDeOrdem) to a requisition item, with a quantity.
 */
namespace DataTransfer.DTO
{
    public class OrigemDeItem
    {
        public int Id { get; set; }
        public int IdOrdem { get; set; }
        public int IdItemDeOrdem { get; set; }
        public int IdItemDeRequisicao { get; set; }
        public decimal Quantidade { get; set; }
    }
}
