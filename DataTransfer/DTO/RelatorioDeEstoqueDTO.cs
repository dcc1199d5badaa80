/*
 * Stock report lines per stock group and item, each with a unit, average cost, quantity on hand,
 * quantity to receive and value. Detalhes starts as an empty list, so lines can be added at once.
 */
namespace DataTransfer.DTO
{
    public class RelatorioDeEstoqueDTO
    {
        public System.Collections.Generic.List<Detalhe> Detalhes { get; set; } = new System.Collections.Generic.List<Detalhe>();

        public class Detalhe
        {
            public int IdGrupoDeEstoque { get; set; }
            public string NomeDoGrupoDeEstoque { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public int IdTipo { get; set; }
            public string Unidade { get; set; }

            public decimal CustoMedio { get; set; }
            public decimal Quantidade { get; set; }
            public decimal QuantidadeAReceber { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
