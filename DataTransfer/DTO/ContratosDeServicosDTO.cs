namespace DataTransfer.DTO
{
    public class ContratosDeServicosDTO
    {
    }
}
