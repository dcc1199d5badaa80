namespace DataTransfer.DTO
{
    public class FiltroAbastecimentosDeCombustiveisDTO
    {
    }
}
