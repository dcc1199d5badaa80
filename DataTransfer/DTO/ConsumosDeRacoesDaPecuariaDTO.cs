using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class ConsumosDeRacoesDaPecuariaDTO
    {
        public List<Item> Itens { get; set; }
        public decimal ConsumoTotal { get; set; }

        /// <summary>Orders the feed consumptions by date and place and totals the feed they used.</summary>
        public void Normaliza()
        {
            Itens = (Itens ?? new List<Item>()).OrderBy(i => i.DataDeReferencia).ThenBy(i => i.NomeDoLocalDePecuaria).ThenBy(i => i.Id).ToList();
            ConsumoTotal = Itens.Sum(i => i.ConsumoTotal);
        }

        public class Item
        {
            public int Id { get; set; }
            public System.DateTime DataDeReferencia { get; set; }
            public int IdLocalDePecuaria { get; set; }
            public string NomeDoLocalDePecuaria { get; set; }
            public int NumeroDeAnimais { get; set; }
            /// <summary>The feed the herd used: each feed's consumption per head times the heads of each category.</summary>
            public decimal ConsumoTotal { get; set; }
        }
    }
}
