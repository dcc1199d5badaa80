/*
 * Holds purchase-order lines for listing. Each line flattens its order (number, date, company,
 * supplier, currency, priority, delivery terms) together with its own item, unit, quantities and
 * values. SaldoAReceber is the only computed member, derived from the ordered and received
 * quantities. Every other member is a plain settable property.
 */
namespace DataTransfer.DTO
{
    public class ItensDeOrdensDeCompraDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ItensDeOrdensDeCompraDTO.Item> Itens { get; set; }

        public class Item
        {
            public string AbreviaturaDaUnidadeDeMedida { get; set; }
            public string Aplicacao { get; set; }
            public string CodigoDeFrota { get; set; }
            public System.DateTime DataDeElaboracao { get; set; }
            public string DescricaoDoBem { get; set; }
            public string Destino { get; set; }
            public string EnderecoDeEntrega { get; set; }
            public int IdEmpresa { get; set; }
            public int IdFornecedor { get; set; }
            /// <summary>
            /// Nullable ids, together with the next two, so a line can point at a stock item, a
            /// fixed-asset item or neither, and can lack an order-item id.
            /// </summary>
            public int? IdItemDeEstoque { get; set; }
            public int? IdItemDeImobilizado { get; set; }
            public int? IdItemDeOrdem { get; set; }
            public int IdMoeda { get; set; }
            public int IdOrdem { get; set; }
            public int IdUnidadeDeMedida { get; set; }
            public decimal Multiplo { get; set; }
            public string NomeDaCultura { get; set; }
            public string NomeDaEmpresa { get; set; }
            public string NomeDaMoeda { get; set; }
            public string NomeDaUnidadeDeNegocio { get; set; }
            public string NomeDoAnoAgricola { get; set; }
            public string NomeDoFornecedor { get; set; }
            public string NomeDoGrupo { get; set; }
            public string NomeDoItem { get; set; }
            public string NomeFantasiaDoFornecedor { get; set; }
            public string NumeroDoPedido { get; set; }
            public string PrazoDeEntrega { get; set; }
            public decimal PrecoUnitario { get; set; }
            public string Prioridade { get; set; }
            public decimal QuantidadePedida { get; set; }
            public decimal QuantidadeRecebida { get; set; }
            /// <summary>
            /// The quantity still to receive, with a floor of zero. Ordered 100 and received 40
            /// gives 60. Ordered 100 and received 120 gives 0, not -20, so over-delivery never
            /// shows as a negative balance.
            /// </summary>
            public decimal SaldoAReceber => QuantidadePedida - QuantidadeRecebida <= 0 ? 0 : QuantidadePedida - QuantidadeRecebida;
            public int Situacao { get; set; }
            public string Titulo { get; set; }
            public string UnidadeDeTrabalho { get; set; }
            public decimal ValorBruto { get; set; }
            public decimal ValorDaMercadoriaRecebida { get; set; }
            public decimal ValorDoDesconto { get; set; }
            public decimal ValorLiquido { get; set; }
            /// <summary>
            /// Nullable, so an unknown average price stays apart from a price of zero.
            /// </summary>
            public decimal? ValorUnitarioMedio { get; set; }
        }
    }
}
