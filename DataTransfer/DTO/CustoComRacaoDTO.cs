namespace DataTransfer.DTO
{
    public class CustoComRacaoDTO
    {
        public decimal ConsumoDeMilhoSeco { get; set; }
        public decimal ConsumoDeMilhoUmido { get; set; }
        public int ConsumoDeProduto { get; set; }
        public decimal ConsumoTeoricoDeMilhoSeco { get; set; }
        public decimal ConsumoTeoricoDeMilhoUmido { get; set; }
        public decimal CustoDoMilhoSeco { get; set; }
        public decimal CustoDoMilhoUmido { get; set; }
        public decimal CustosIndiretos { get; set; }
    }
}
