namespace DataTransfer.DTO
{
    public class FiltroDeAnalisesDeMilhoDTO
    {
        public PeriodoDTO Periodo { get; set; } = new PeriodoDTO();
        /// <summary>Only the samples of this vehicle, when given.</summary>
        public string PlacaDoVeiculo { get; set; }
    }
}
