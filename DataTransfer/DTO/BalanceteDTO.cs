namespace DataTransfer.DTO
{
    public class BalanceteDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.BalanceteDTO.Detalhe> Detalhes { get; set; }

        public class Detalhe
        {
        }
    }
}
