namespace DataTransfer.DTO
{
    public class HistoricoDTO
    {
        public string NomeUsuario { get; set; }
        public string Transacao { get; set; }
        public int IdOrigem { get; set; }
        public string Entidade { get; set; }
    }
}
