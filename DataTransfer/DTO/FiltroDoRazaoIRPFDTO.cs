namespace DataTransfer.DTO
{
    public class FiltroDoRazaoIRPFDTO
    {
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public int IdContaContabil { get; set; }
        public int IdsEmpresas { get; set; }
        public bool IsConsiderarEncerramentoExercicio { get; set; }
    }
}
