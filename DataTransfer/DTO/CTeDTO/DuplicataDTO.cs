namespace DataTransfer.DTO.CTeDTO
{
    public class DuplicataDTO
    {
    }
}
