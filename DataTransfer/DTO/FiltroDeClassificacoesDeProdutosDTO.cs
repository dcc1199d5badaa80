namespace DataTransfer.DTO
{
    public class FiltroDeClassificacoesDeProdutosDTO
    {
    }
}
