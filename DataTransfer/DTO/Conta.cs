namespace DataTransfer.DTO
{
    public class Conta
    {
        public int Id { get; set; }
    }
}
