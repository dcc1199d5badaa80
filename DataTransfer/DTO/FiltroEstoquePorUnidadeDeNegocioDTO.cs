namespace DataTransfer.DTO
{
    public class FiltroEstoquePorUnidadeDeNegocioDTO
    {
    }
}
