namespace DataTransfer.DTO
{
    public class LiberacaoDTO
    {
        public int IdContrato { get; set; }
    }
}
