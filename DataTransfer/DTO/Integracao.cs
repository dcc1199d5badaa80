namespace DataTransfer.DTO
{
    public class Integracao
    {
        public int IdNota { get; set; }
    }
}
