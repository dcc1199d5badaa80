namespace DataTransfer.DTO
{
    public class AbastecimentoDeCombustivelDTO
    {
    }
}
