namespace DataTransfer.DTO
{
    public class FiltroDoLivroRazaoIRPFDTO
    {
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public int IdsEmpresas { get; set; }
    }
}
