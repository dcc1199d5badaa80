namespace DataTransfer.DTO
{
    public class LancamentoBancarioDTO
    {
    }
}
