/*
 * Lists feed batches with the destinations each one was sent to. Normaliza orders the batches and
 * their destinations, trims the item names and totals per batch the quantity sent out.
 * QuantidadeDestinada holds a value only after Normaliza runs.
 */
using System.Linq;

namespace DataTransfer.DTO
{
    public class BateladasDeRacaoDTO
    {
        public System.Collections.Generic.List<Item> Itens { get; set; }

        /// <summary>Orders the batches by number and their destinations by order, and totals what each batch sent out.</summary>
        public void Normaliza()
        {
            // A null list becomes an empty one. Batches with the same number keep their incoming
            // order, because OrderBy is stable.
            Itens = (Itens ?? new System.Collections.Generic.List<Item>()).OrderBy(i => i.NumeroDaBatelada).ToList();
            foreach (var item in Itens)
            {
                // Destinations sort by order id, then by order line. A null list becomes empty, so
                // the sum below gives zero.
                item.Destinos = (item.Destinos ?? new System.Collections.Generic.List<Destino>()).OrderBy(d => d.IdPedido).ThenBy(d => d.IdItemDePedido).ToList();
                // Example: destinations of 1.5 and 2 give 3.5. This total may differ from
                // QuantidadeProduzida, which is left as given.
                item.QuantidadeDestinada = item.Destinos.Sum(d => d.Quantidade);
                item.NomeDoItemDeEstoque = item.NomeDoItemDeEstoque?.Trim();
            }
        }

        public class Destino
        {
            public int Id { get; set; }
            public int IdBatelada { get; set; }
            public System.DateTime? DataDeProducao { get; set; }
            public int IdItemDePedido { get; set; }
            public int IdPedido { get; set; }
            public int IdGranja { get; set; }
            public string NomeDaGranja { get; set; }
            public decimal Quantidade { get; set; }
        }

        public class Item
        {
            public System.DateTime? DataDeProducao { get; set; }
            public int IdBatelada { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public int NumeroDaBatelada { get; set; }
            public string Observacoes { get; set; }
            public decimal QuantidadeAProduzir { get; set; }
            public decimal QuantidadeProduzida { get; set; }
            public decimal QuantidadeDestinada { get; set; }
            public System.Collections.Generic.List<Destino> Destinos { get; set; }
        }
    }
}
