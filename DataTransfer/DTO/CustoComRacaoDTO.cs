namespace DataTransfer.DTO
{
    /// <summary>What one feed (or the corn) a farm consumed in a period cost: the feed itself, the corn its formula holds
    /// and its share of the feed factory's indirect costs.</summary>
    public class CustoComRacaoDTO
    {
        public int IdGranja { get; set; }
        public string NomeDaGranja { get; set; }
        public int IdItemDeEstoque { get; set; }
        public string NomeDoItemDeEstoque { get; set; }
        public decimal ConsumoDeProduto { get; set; }
        public decimal CustoDoProduto { get; set; }
        public decimal CustoPorKg => ConsumoDeProduto == 0 ? 0 : CustoDoProduto / ConsumoDeProduto;
        public decimal ConsumoDeMilhoSeco { get; set; }
        public decimal ConsumoDeMilhoUmido { get; set; }
        public decimal ConsumoTeoricoDeMilhoSeco { get; set; }
        public decimal ConsumoTeoricoDeMilhoUmido { get; set; }
        public decimal CustoDoMilhoSeco { get; set; }
        public decimal CustoDoMilhoUmido { get; set; }
        public decimal CustosIndiretos { get; set; }
    }
}
