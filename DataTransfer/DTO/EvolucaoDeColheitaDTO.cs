namespace DataTransfer.DTO
{
    /// <summary>A node of the harvest progress tree (crop, business unit, farm, variety, plot) with its areas, production and mean harvest date.</summary>
    public class EvolucaoDeColheitaDTO
    {
        public decimal AreaColhida { get; set; }
        public decimal AreaPlantada { get; set; }
        public string Chave { get; set; }
        public System.DateTime? DataMedia { get; set; }
        public string Descricao { get; set; }
        public System.Collections.Generic.Dictionary<string, DataTransfer.DTO.EvolucaoDeColheitaDTO> Evolucoes { get; set; }
        public bool IsCollapsed { get; set; }
        public int Nivel { get; set; }
        public decimal PercentagemColhida { get; set; }
        public decimal ProducaoEfetiva { get; set; }
        public decimal ProducaoEstimada { get; set; }
        public decimal ProdutividadeEfetiva { get; set; }
        public decimal ProdutividadeEstimada { get; set; }
    }
}
