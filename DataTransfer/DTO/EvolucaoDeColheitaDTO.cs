namespace DataTransfer.DTO
{
    public class EvolucaoDeColheitaDTO
    {
        public int AreaColhida { get; set; }
        public int AreaPlantada { get; set; }
        public int Chave { get; set; }
        public System.DateTime? DataMedia { get; set; }
        public string Descricao { get; set; }
        public System.Collections.Generic.Dictionary<string, DataTransfer.DTO.EvolucaoDeColheitaDTO> Evolucoes { get; set; }
        public bool IsCollapsed { get; set; }
        public int Nivel { get; set; }
        public decimal ProducaoEfetiva { get; set; }
    }
}
