/*
 * Holds a list of crops, each with an id, a name and an active flag.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class CulturasDTO
    {
        public List<Item> Itens { get; set; }

        public class Item
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public bool Ativo { get; set; }
        }
    }
}
