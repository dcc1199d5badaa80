namespace DataTransfer.DTO
{
    public class FiltroDoLivroRazaoDTO
    {
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public bool IncluirTermosDeAberturaEEncerramento { get; set; }
    }
}
