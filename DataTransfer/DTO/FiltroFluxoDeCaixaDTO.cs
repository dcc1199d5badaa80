namespace DataTransfer.DTO
{
    public class FiltroFluxoDeCaixaDTO
    {
        public string Intervalo { get; set; }
        public bool QualquerUnidadeDeNegocio { get; set; }
    }
}
