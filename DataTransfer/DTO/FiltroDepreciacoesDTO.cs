namespace DataTransfer.DTO
{
    public class FiltroDepreciacoesDTO
    {
        public bool IsFrequenciaAnual { get; set; }
    }
}
