namespace DataTransfer.DTO
{
    public class LancamentoContabil1Factory
    {
    }
}
