namespace DataTransfer.DTO
{
    public class FiltroDePagamentosDeTitulosDTO
    {
    }
}
