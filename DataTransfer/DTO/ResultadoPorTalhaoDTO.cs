namespace DataTransfer.DTO
{
    public class ResultadoPorTalhaoDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ResultadoPorTalhaoDTO.Item> Grupos { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.ResultadoPorTalhaoDTO.Talhao> Talhoes { get; set; }

        public class Item
        {
            public int Grau { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.ResultadoPorTalhaoDTO.Item> Itens { get; set; }
            public string NomeConta { get; set; }
            public decimal Sumario { get; set; }
            public decimal[] Valores { get; set; }
        }

        public class Talhao
        {
            public int ProdutividadeEfetiva { get; set; }
            public int Sequencia { get; set; }
        }
    }
}
