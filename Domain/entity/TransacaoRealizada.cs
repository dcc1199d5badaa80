namespace Domain.entity
{
    public class TransacaoRealizada
    {
        public int Id { get; set; }
        public int IdOrigem { get; set; }
        public string Tela { get; set; }
        public string Transacao { get; set; }
    }
}
