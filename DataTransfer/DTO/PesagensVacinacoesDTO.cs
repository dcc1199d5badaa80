/*
 * Holds weighing records for a report. Normaliza turns a null list into an empty one and sorts the
 * items by date, then location name, then Id. It then sets each item's average weight from its
 * total weight and head count.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class PesagensVacinacoesDTO
    {
        public List<Item> Itens { get; set; }

        /// <summary>Pesagens por data e local; o peso médio de cada uma calculado sobre os animais pesados.</summary>
        public void Normaliza()
        {
            // Id is the last tie-break, so items with the same date and location still come out in
            // a fixed order.
            Itens = (Itens ?? new List<Item>()).OrderBy(i => i.DataRealizacao).ThenBy(i => i.NomeDoLocalDePecuaria).ThenBy(i => i.Id).ToList();
            // Zero animals gives 0 instead of a decimal division error. For example, 1000 over 3
            // animals is 333.333…, stored as 333.33.
            foreach (var i in Itens)
                i.PesoMedio = i.NumeroDeAnimais == 0 ? 0 : System.Math.Round(i.PesoTotal / i.NumeroDeAnimais, 2);
        }

        public class Item
        {
            public int Id { get; set; }
            public System.DateTime DataRealizacao { get; set; }
            public int IdLocalDePecuaria { get; set; }
            public string NomeDoLocalDePecuaria { get; set; }
            public int? IdLocalDeArmazenagem { get; set; }
            public int NumeroDeAnimais { get; set; }
            public decimal PesoTotal { get; set; }
            public decimal PesoMedio { get; set; }
        }
    }
}
