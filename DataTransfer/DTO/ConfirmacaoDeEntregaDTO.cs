namespace DataTransfer.DTO
{
    public class ConfirmacaoDeEntregaDTO
    {
        public int IdNota { get; set; }
    }
}
