namespace DataTransfer.DTO
{
    public class CustosAgricolasPorSafraDTO
    {
        /// <summary>The groups CUSTOS VARIAVEIS, CUSTOS FIXOS and CUSTO TOTAL, each with its synthetic accounts and their analytic ones.</summary>
        public System.Collections.Generic.List<Item> Grupos { get; set; }
        /// <summary>The columns: one per agricultural year and season, in the order of Sequencia.</summary>
        public System.Collections.Generic.List<Safra> Safras { get; set; }
        public string UnidadeDeArea { get; set; }
        public string UnidadeDeProduto { get; set; }

        public class Item
        {
            public int CodigoReduzido { get; set; }
            public int Grau { get; set; }
            public string GrupoDeOrcamentoAgricola { get; set; }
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
            /// <summary>Year and season, as the reader's movements name their column.</summary>
            public string Chave => string.Format("{0} - {1}", AnoFormatado, NomeDaSafra);
            public int IdAnoAgricola { get; set; }
            public string NomeDaSafra { get; set; }
            public decimal ProducaoTotalEfetiva { get; set; }
            public decimal ProducaoTotalEstimada { get; set; }
            public int Sequencia { get; set; }
        }
    }
}
