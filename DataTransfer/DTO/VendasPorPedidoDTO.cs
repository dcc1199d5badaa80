namespace DataTransfer.DTO
{
    public class VendasPorPedidoDTO
    {
    }
}
