namespace DataTransfer.DTO
{
    public class DepreciacoesDTO
    {
    }
}
