namespace DataTransfer.DTO
{
    public class ConfirmacoesDeEntregaDTO
    {
    }
}
