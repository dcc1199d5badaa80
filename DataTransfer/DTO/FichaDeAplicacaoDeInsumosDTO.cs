namespace DataTransfer.DTO
{
    public class FichaDeAplicacaoDeInsumosDTO
    {
        public int Id { get; set; }
    }
}
