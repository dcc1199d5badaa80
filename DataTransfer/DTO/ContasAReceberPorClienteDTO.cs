/*
 * Holds a receivables summary with one line per client, overdue and upcoming amounts split, and
 * report totals that only Normaliza fills.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class ContasAReceberPorClienteDTO
    {
        public List<Item> Itens { get; set; }
        public decimal ValorTotal { get; set; }
        public decimal ValorVencido { get; set; }
        public decimal ValorAVencer { get; set; }

        /// <summary>Keeps the clients with something to receive, ordered by name, and totals the report.</summary>
        public void Normaliza()
        {
            // The filter looks at ValorTotal alone: a client whose amounts add up to zero is
            // dropped, while one with a negative total is kept. IdCliente orders clients with
            // equal names.
            Itens = (Itens ?? new List<Item>()).Where(i => i.ValorTotal != 0).OrderBy(i => i.NomeDoCliente).ThenBy(i => i.IdCliente).ToList();
            ValorTotal = Itens.Sum(i => i.ValorTotal);
            ValorVencido = Itens.Sum(i => i.ValorVencido);
            ValorAVencer = Itens.Sum(i => i.ValorAVencer);
        }

        public class Item
        {
            public int IdCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public int QuantidadeDeTitulos { get; set; }
            public decimal ValorVencido { get; set; }
            public decimal ValorAVencer { get; set; }
            public decimal ValorTotal { get; set; }
        }
    }
}
