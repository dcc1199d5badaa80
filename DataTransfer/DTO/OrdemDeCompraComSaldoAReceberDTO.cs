/*
 * Carries a purchase order for receiving, with display names for the company, supplier, crop and
 * currency, and its items. Each item has its ordered and received quantities, unit price, discount
 * and average unit value.
 */
namespace DataTransfer.DTO
{
    public class OrdemDeCompraComSaldoAReceberDTO
    {
        public System.DateTime DataDeElaboracao { get; set; }
        public string EnderecoDeEntrega { get; set; }
        public int Id { get; set; }
        public int IdFornecedor { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.OrdemDeCompraComSaldoAReceberDTO.Item> Itens { get; set; }
        public string NomeDaCultura { get; set; }
        public string NomeDaEmpresa { get; set; }
        public string NomeDaMoeda { get; set; }
        public string NomeFantasiaDoFornecedor { get; set; }
        public string NumeroDoPedido { get; set; }

        public class Item
        {
            public string AbreviaturaDaUnidade { get; set; }
            public string DescricaoDeItemDeImobilizado { get; set; }
            public string Destino { get; set; }
            public int Id { get; set; }
            /// <summary>
            /// The stock item and fixed-asset item ids are both optional and independent here;
            /// NomeDoItem and DescricaoDeItemDeImobilizado sit beside them as text.
            /// </summary>
            public int? IdItemDeEstoque { get; set; }
            public int? IdItemDeImobilizado { get; set; }
            public int IdMoeda { get; set; }
            public int IdOrdem { get; set; }
            public int IdUnidadeDeMedida { get; set; }
            public string NomeDoItem { get; set; }
            /// <summary>
            /// The order number is carried on each item as well as on the header.
            /// </summary>
            public string NumeroDoPedido { get; set; }
            public decimal PrecoUnitario { get; set; }
            public decimal Quantidade { get; set; }
            /// <summary>
            /// No balance is stored; a caller needing what remains works it out from Quantidade and
            /// QuantidadeRecebida.
            /// </summary>
            public decimal QuantidadeRecebida { get; set; }
            public string UnidadeDeTrabalho { get; set; }
            public decimal ValorDoDesconto { get; set; }
            public decimal ValorUnitarioMedio { get; set; }
        }
    }
}
