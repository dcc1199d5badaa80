namespace DataTransfer.DTO
{
    public class OrdensDeServicosFrotasDTO
    {
    }
}
