namespace DataTransfer.DTO
{
    public class FiltroDoFluxoDeCaixaRealizadoDTO
    {
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public string Ordem { get; set; }
    }
}
