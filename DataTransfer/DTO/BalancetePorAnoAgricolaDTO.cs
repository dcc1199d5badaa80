namespace DataTransfer.DTO
{
    public class BalancetePorAnoAgricolaDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.BalancetePorAnoAgricolaDTO.Detalhe> Detalhes { get; set; }

        public class Detalhe
        {
        }
    }
}
