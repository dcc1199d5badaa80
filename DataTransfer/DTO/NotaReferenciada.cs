namespace DataTransfer.DTO
{
    public class NotaReferenciada
    {
        public string ChaveDeAcesso { get; set; }
        public int Id { get; set; }
        public int IdNota { get; set; }
    }
}
