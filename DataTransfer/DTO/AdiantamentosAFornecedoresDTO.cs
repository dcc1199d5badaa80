namespace DataTransfer.DTO
{
    public class AdiantamentosAFornecedoresDTO
    {
    }
}
