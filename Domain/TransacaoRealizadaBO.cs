namespace Domain
{
    public class TransacaoRealizadaBO
    {
        public int Id { get; set; }
        public int IdOrigem { get; set; }
        public string Tela { get; set; }
        public string Transacao { get; set; }
    }
}
