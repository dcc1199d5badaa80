/*
 * Bundles the equivalence items of one supplier, and each item repeats the supplier id next to its
 * class, value and equivalent id; Itens stays null until set.
 */
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class EquivalenciasFornecedorDTO
    {
        public int IdFornecedor { get; set; }

        public class Item
        {
            public string Classe { get; set; }
            public int IdEquivalente { get; set; }
            public int IdFornecedor { get; set; }
            public string Valor { get; set; }
        }
        public List<Item> Itens { get; set; }
    }
}
