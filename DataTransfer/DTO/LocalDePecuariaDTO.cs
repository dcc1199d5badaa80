namespace DataTransfer.DTO
{
    public class LocalDePecuariaDTO
    {
    }
}
