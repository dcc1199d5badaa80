namespace DataTransfer.DTO
{
    public class NaturezaIRPF
    {
        public static string CREDITO { get; set; }
        public static string DEBITO { get; set; }
    }
}
