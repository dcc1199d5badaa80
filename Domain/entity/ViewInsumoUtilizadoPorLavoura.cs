namespace Domain.entity
{
    public class ViewInsumoUtilizadoPorLavoura
    {
        public int Area { get; set; }
        public int IdAnoAgricola { get; set; }
        public int QuantidadePlanejada { get; set; }
        public int QuantidadeUtilizada { get; set; }
        public string Safra { get; set; }
        public int ValorUtilizado { get; set; }
    }
}
