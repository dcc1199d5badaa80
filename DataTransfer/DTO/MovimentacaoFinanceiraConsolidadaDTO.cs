/*
 * Holds the lines of a consolidated listing of financial movements. Each line has nullable inflow,
 * outflow and balance values and the business units linked to it. Normaliza, called once the lines
 * are loaded, replaces each line's unit list so later code can read it without a null check.
 */
using System.Linq;

namespace DataTransfer.DTO
{
    public class MovimentacaoFinanceiraConsolidadaDTO
    {
        /// <summary>
        /// Has no initializer; Normaliza throws if it is still null.
        /// </summary>
        public System.Collections.Generic.List<DataTransfer.DTO.MovimentacaoFinanceiraConsolidadaDTO.Item> Itens { get; set; }

        /// <summary>Gives every line a list of business units (empty when none), in name order.</summary>
        public void Normaliza()
        {
            // A new list is built each time, so a caller holding the old list keeps its old order;
            // units with the same Nome keep their input order because OrderBy is stable.
            foreach (var item in Itens)
                item.UnidadesDeNegocioVinculadas = (item.UnidadesDeNegocioVinculadas ?? new System.Collections.Generic.List<UnidadeDeNegocioVinculada>()).OrderBy(u => u.Nome).ToList();
        }

        public class Item
        {
            /// <summary>
            /// Nullable, so a line can exist without a movement id.
            /// </summary>
            public int? IdMovimentacao { get; set; }
            public int IdContaCorrente { get; set; }
            public string NomeDaContaCorrente { get; set; }
            public System.DateTime DataEmissao { get; set; }
            public System.DateTime DataVencimento { get; set; }
            public string Descricao { get; set; }
            public string NomeFavorecido { get; set; }
            public string NumeroDoDocumento { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.MovimentacaoFinanceiraConsolidadaDTO.UnidadeDeNegocioVinculada> UnidadesDeNegocioVinculadas { get; set; }
            public decimal? ValorEntrada { get; set; }
            public decimal? ValorSaida { get; set; }
            public decimal? ValorSaldo { get; set; }
        }

        public class UnidadeDeNegocioVinculada
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }
    }
}
