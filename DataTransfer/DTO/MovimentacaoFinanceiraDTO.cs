namespace DataTransfer.DTO
{
    public class MovimentacaoFinanceiraDTO
    {
    }
}
