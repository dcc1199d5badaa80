namespace DataTransfer.DTO
{
    public class FiltroCustosPorFormulaDTO
    {
    }
}
