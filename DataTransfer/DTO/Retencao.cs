namespace DataTransfer.DTO
{
    public class Retencao
    {
    }
}
