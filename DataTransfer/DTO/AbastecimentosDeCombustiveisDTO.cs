/*
 * Carries fuel supply records and a total quantity per fuel. Normaliza replaces a null list with
 * an empty one and trims each record's fuel and equipment names. It then groups the records by the
 * trimmed fuel name and sums Quantidade into QuantidadesPorCombustivel. Read the totals only after
 * calling Normaliza, since each call rebuilds the dictionary from the current list.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class AbastecimentosDeCombustiveisDTO
    {
        public List<Abastecimento> Abastecimentos { get; set; }
        /// <summary>The quantity of each fuel supplied in the period, by fuel name.</summary>
        public Dictionary<string, decimal> QuantidadesPorCombustivel { get; set; }

        /// <summary>Trims the names and totals the quantity of each fuel.</summary>
        public void Normaliza()
        {
            Abastecimentos = Abastecimentos ?? new List<Abastecimento>();
            // Trimming before grouping merges " Diesel" with "Diesel". A null name becomes "", so
            // all unnamed records share one key, and GroupBy never meets a null key.
            foreach (var a in Abastecimentos) { a.NomeDoCombustivel = a.NomeDoCombustivel?.Trim() ?? ""; a.DescricaoDoEquipamento = a.DescricaoDoEquipamento?.Trim() ?? ""; }
            // Example: Diesel 100, Diesel 50 and Gasolina 20 give {Diesel: 150, Gasolina: 20}.
            // ToDictionary cannot fail on duplicate keys here, because each group key is distinct.
            QuantidadesPorCombustivel = Abastecimentos.GroupBy(a => a.NomeDoCombustivel).OrderBy(g => g.Key).ToDictionary(g => g.Key, g => g.Sum(a => a.Quantidade));
        }

        public class Abastecimento
        {
            public int Id { get; set; }
            public System.DateTime DataReferencia { get; set; }
            public int IdLocalDeArmazenagem { get; set; }
            public string NomeDoLocalDeArmazenagem { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NomeDoCombustivel { get; set; }
            public int? IdItemDeImobilizado { get; set; }
            public string DescricaoDoEquipamento { get; set; }
            public int HorimetroOdometro { get; set; }
            public decimal Quantidade { get; set; }
        }
    }
}
