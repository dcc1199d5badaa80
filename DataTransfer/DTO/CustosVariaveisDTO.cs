using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>The variable-cost sheet of one input (or service) account for an agricultural year's crop: one column per item
    /// with its price, one line per crop field with each item's use per unit of area, and a total line.</summary>
    public class CustosVariaveisDTO
    {
        public int IdVersao { get; set; }
        public string UnidadeDeArea { get; set; }
        public string UnidadeDeProducao { get; set; }
        public int IdContaContabil { get; set; }
        public string NomeDaContaContabil { get; set; }
        public List<ColunaDTO> Colunas { get; set; }
        public List<ItemDTO> Itens { get; set; }

        public class ColunaDTO
        {
            public int Index { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public decimal Preco { get; set; }
        }

        public class ItemDTO
        {
            public int IdLavoura { get; set; }
            public string NomeDoTalhao { get; set; }
            public string NomeDaCultura { get; set; }
            public string NomeDaVariedade { get; set; }
            public decimal AreaDaLavoura { get; set; }
            public decimal?[] Coeficientes { get; set; }
            public decimal CustoDaLavoura { get; set; }
            public decimal CustoTotal { get; set; }
            public bool IsTotal { get; set; }
        }
    }
}
