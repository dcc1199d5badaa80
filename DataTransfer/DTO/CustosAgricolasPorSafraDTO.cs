namespace DataTransfer.DTO
{
    public class CustosAgricolasPorSafraDTO
    {
        public string UnidadeDeArea { get; set; }
        public string UnidadeDeProduto { get; set; }

        public class Item
        {
            public int Grau { get; set; }
            public int IdConta { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.CustosAgricolasPorSafraDTO.Item> Itens { get; set; }
            public decimal Media { get; set; }
            public string Natureza { get; set; }
            public string NomeConta { get; set; }
            public decimal[] Valores { get; set; }
        }

        public class Safra
        {
            public string AnoFormatado { get; set; }
            public decimal Area { get; set; }
            public int IdAnoAgricola { get; set; }
            public string NomeDaSafra { get; set; }
            public decimal ProducaoTotalEfetiva { get; set; }
            public decimal ProducaoTotalEstimada { get; set; }
            public int Sequencia { get; set; }
        }
    }
}
