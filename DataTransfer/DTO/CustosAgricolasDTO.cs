/*
 * Describes an agricultural cost report for one crop. It holds header values (year, cost centres,
 * area, production and their units) and a tree of account lines, since each Item can hold child
 * Items in Itens.
 */
namespace DataTransfer.DTO
{
    public class CustosAgricolasDTO
    {
        public string AnoFormatado { get; set; }
        public string CentrosDeCustos { get; set; }
        public string NomeDaCultura { get; set; }
        public decimal Area { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.CustosAgricolasDTO.Item> Grupos { get; set; }
        public decimal Producao { get; set; }
        public string UnidadeDeArea { get; set; }
        public string UnidadeDeProduto { get; set; }

        public class Item
        {
            public int CodigoReduzido { get; set; }
            public int Grau { get; set; }
            public string GrupoDeOrcamentoAgricola { get; set; }
            public decimal PercentagemDoCustoTotal { get; set; }
            public int IdConta { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.CustosAgricolasDTO.Item> Itens { get; set; }
            public string Natureza { get; set; }
            public string NomeConta { get; set; }
            /// <summary>
            /// The per-area and per-unit values sit beside ValorTotal as separate settable figures,
            /// and nothing here derives them from Area or Producao. Whoever fills the object must
            /// keep them consistent.
            /// </summary>
            public decimal ValorPorUnidadeDeArea { get; set; }
            public decimal ValorPorUnidadeProduzida { get; set; }
            public decimal ValorTotal { get; set; }
        }
    }
}
