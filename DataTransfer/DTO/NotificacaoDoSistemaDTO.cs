namespace DataTransfer.DTO
{
    public class NotificacaoDoSistemaDTO
    {
        public NotificacaoDoSistemaDTO()
        {
        }

        public NotificacaoDoSistemaDTO(string titulo)
        {
            Titulo = titulo;
        }

        public string Titulo { get; set; }
        public string Descricao { get; set; }
        /// <summary>The record the notice is about (the bulletin of a new version), when there is one.</summary>
        public int? IdOrigem { get; set; }
    }
}
