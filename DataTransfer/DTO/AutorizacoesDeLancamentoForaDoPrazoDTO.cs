namespace DataTransfer.DTO
{
    public class AutorizacoesDeLancamentoForaDoPrazoDTO
    {
    }
}
