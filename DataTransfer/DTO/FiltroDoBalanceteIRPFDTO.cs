namespace DataTransfer.DTO
{
    public class FiltroDoBalanceteIRPFDTO
    {
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public int IdGrau { get; set; }
        public int IdsEmpresas { get; set; }
        public bool IncluirContasSemSaldo { get; set; }
    }
}
