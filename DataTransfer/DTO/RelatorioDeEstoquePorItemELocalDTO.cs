/*
 * Stock report rows per item and storage location, each with the item's type Id and its quantity
 * and value at that location. Itens stays null until it is assigned.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class RelatorioDeEstoquePorItemELocalDTO
    {
        public List<Item> Itens { get; set; }

        public class Item
        {
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public int IdTipo { get; set; }
            public int IdLocalDeArmazenagem { get; set; }
            public string NomeDoLocalDeArmazenagem { get; set; }
            public decimal Quantidade { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
