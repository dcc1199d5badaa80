namespace DataTransfer.DTO
{
    public class Moeda
    {
        public static int Real { get; set; }
    }
}
