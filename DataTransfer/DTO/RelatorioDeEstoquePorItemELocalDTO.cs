namespace DataTransfer.DTO
{
    public class RelatorioDeEstoquePorItemELocalDTO
    {
    }
}
