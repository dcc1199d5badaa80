namespace DataTransfer.DTO
{
    public class AbastecimentosDeCombustiveisDTO
    {
    }
}
