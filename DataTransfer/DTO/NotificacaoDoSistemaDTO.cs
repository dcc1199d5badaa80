namespace DataTransfer.DTO
{
    public class NotificacaoDoSistemaDTO
    {
        public string Descricao { get; set; }
    }
}
