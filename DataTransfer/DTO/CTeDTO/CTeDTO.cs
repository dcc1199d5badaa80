namespace DataTransfer.DTO.CTeDTO
{
    public class CTeDTO
    {
    }
}
