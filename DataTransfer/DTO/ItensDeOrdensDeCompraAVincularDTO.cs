/*
 * Holds a list of purchase-order lines. Each line carries the order, company, supplier and item
 * with the quantities ordered, received and still to receive, and its prices.
 */
using System;
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class ItensDeOrdensDeCompraAVincularDTO
    {
        public class Item
        {
            public int IdOrdem { get; set; }
            /// <summary>
            /// Nullable like IdItemDeEstoque, so a line can have no order-item id or no stock-item
            /// id.
            /// </summary>
            public int? IdItemDeOrdem { get; set; }
            public DateTime DataDeElaboracao { get; set; }
            public string NumeroDoPedido { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public int IdFornecedor { get; set; }
            public string NomeDoFornecedor { get; set; }
            public int? IdItemDeEstoque { get; set; }
            public string NomeDoItem { get; set; }
            public string AbreviaturaDaUnidadeDeMedida { get; set; }
            public decimal QuantidadePedida { get; set; }
            public decimal QuantidadeRecebida { get; set; }
            /// <summary>
            /// Stored as given, whereas ItensDeOrdensDeCompraDTO.Item derives its SaldoAReceber.
            /// </summary>
            public decimal SaldoAReceber { get; set; }
            public decimal PrecoUnitario { get; set; }
            public decimal ValorLiquido { get; set; }
        }

        public List<Item> Itens { get; set; }
    }
}
