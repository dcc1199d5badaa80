namespace DataTransfer.DTO
{
    public class FiltroDeClassificacoesDeProdutosDTO
    {
        public PeriodoDTO Periodo { get; set; } = new PeriodoDTO();
        /// <summary>The crops to list; none listed means every crop.</summary>
        public System.Collections.Generic.List<int> IdsCulturas { get; set; }
        public string PlacaDoVeiculo { get; set; }
    }
}
