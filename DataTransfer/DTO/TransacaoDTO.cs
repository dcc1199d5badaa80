namespace DataTransfer.DTO
{
    public class TransacaoDTO
    {
        public int IdOrigem { get; set; }
        public string Tela { get; set; }
    }
}
