/*
 * Gathers a financial balance made of three Balanco blocks (current accounts, receivables and
 * payables) and a cash-generation breakdown by accounting account in groups. Each block is a list
 * of movements with an optional summary line. Calcula fills each summary from its movements and
 * the cash-generation result from the group items. All three blocks and
 * GeracaoDeCaixaPorContaContabil, with its Resultado and Grupos, must be set before Calcula runs.
 */
using System.Linq;

namespace DataTransfer.DTO
{
    public class BalancoFinanceiroDTO
    {
        public DataTransfer.DTO.BalancoFinanceiroDTO.Balanco ContasAPagar { get; set; }
        public DataTransfer.DTO.BalancoFinanceiroDTO.Balanco ContasAReceber { get; set; }
        public DataTransfer.DTO.BalancoFinanceiroDTO.Balanco ContasCorrentes { get; set; }
        public DataTransfer.DTO.BalancoFinanceiroDTO.GeracaoDeCaixa GeracaoDeCaixaPorContaContabil { get; set; }

        /// <summary>Totals each balance that has a summary line, and nets the cash generated (entradas less saídas).</summary>
        public void Calcula()
        {
            foreach (var balanco in new[] { ContasCorrentes, ContasAReceber, ContasAPagar })
            {
                // A block without a summary is skipped. Movimentos must not be null wherever
                // Sumario is set.
                if (balanco.Sumario == null) continue;
                balanco.Sumario.SaldoInicial = balanco.Movimentos.Sum(m => m.SaldoInicial);
                balanco.Sumario.Entradas = balanco.Movimentos.Sum(m => m.Entradas);
                // SaldoFinal is read from these sums. Example: a summary with SaldoInicial 10,
                // Entradas 5 and Saidas 3 reports 12.
                balanco.Sumario.Saidas = balanco.Movimentos.Sum(m => m.Saidas);
            }
            // Only items whose Natureza is exactly "ENTRADA" add; any other value, including
            // another letter case or null, subtracts. Example: an item of 100 marked ENTRADA and
            // one of 40 with another nature give 60. The group's own Natureza is not looked at.
            GeracaoDeCaixaPorContaContabil.Resultado.Valor = GeracaoDeCaixaPorContaContabil.Grupos
                .Sum(g => g.Itens.Sum(i => i.Natureza == "ENTRADA" ? i.Valor : -i.Valor));
        }

        public class Balanco
        {
            public DataTransfer.DTO.BalancoFinanceiroDTO.ItemDeBalanco Sumario { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.BalancoFinanceiroDTO.ItemDeBalanco> Movimentos { get; set; }
        }

        public class GeracaoDeCaixa
        {
            public DataTransfer.DTO.BalancoFinanceiroDTO.ItemDeGeracaoDeCaixa Resultado { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.BalancoFinanceiroDTO.GrupoDeGeracaoDeCaixa> Grupos { get; set; }
        }

        public class GrupoDeGeracaoDeCaixa
        {
            public System.Collections.Generic.List<DataTransfer.DTO.BalancoFinanceiroDTO.ItemDeGeracaoDeCaixa> Itens { get; set; }
            public string Natureza { get; set; }
            public string Nome { get; set; }
        }

        public class ItemDeBalanco
        {
            public decimal Entradas { get; set; }
            public int Id { get; set; }
            public string Nome { get; set; }
            public decimal Saidas { get; set; }
            public decimal SaldoInicial { get; set; }
            /// <summary>
            /// Computed on each read, so it follows any later change to the three amounts.
            /// </summary>
            public decimal SaldoFinal => SaldoInicial + Entradas - Saidas;
        }

        public class ItemDeGeracaoDeCaixa
        {
            public int IdGrupo { get; set; }
            public string Natureza { get; set; }
            public string Nome { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
