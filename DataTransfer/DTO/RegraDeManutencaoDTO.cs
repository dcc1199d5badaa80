namespace DataTransfer.DTO
{
    public class RegraDeManutencaoDTO
    {
    }
}
