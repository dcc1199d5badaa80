namespace DataTransfer.DTO
{
    public class ContaDoBudgetDTO
    {
        public int Id { get; set; }
    }
}
