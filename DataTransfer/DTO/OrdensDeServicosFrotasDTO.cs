/*
 * Carries a list of fleet service orders, each with its order values, invoice values, integrated
 * value and pending-item count. Normaliza, the only behaviour here, swaps the list for a new
 * sorted copy and trims three name fields in place. It must run before anything relies on the list
 * being non-null or ordered.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class OrdensDeServicosFrotasDTO
    {
        public List<Ordem> Ordens { get; set; }

        /// <summary>Orders by entry date and number; names trimmed.</summary>
        public void Normaliza()
        {
            // Sorts on three keys: entry date, then NumeroDaOS, then IdOrdemDeServico. Two rows
            // with the same date and OS number still come out in a fixed order, the lower
            // IdOrdemDeServico first.
            Ordens = (Ordens ?? new List<Ordem>()).OrderBy(o => o.DataDaEntrada).ThenBy(o => o.NumeroDaOS).ThenBy(o => o.IdOrdemDeServico).ToList();
            foreach (var o in Ordens)
            {
                // Null names stay null, because ?. skips Trim. CnpjDoFornecedor and the other
                // strings are left exactly as they came.
                o.NomeFantasiaDoCliente = o.NomeFantasiaDoCliente?.Trim(); o.NomeDoFornecedor = o.NomeDoFornecedor?.Trim(); o.NomeFantasiaDoFornecedor = o.NomeFantasiaDoFornecedor?.Trim();
            }
        }

        /// <summary>A fleet service order (view_ordemDeServicoFrotas) with its count of pending items.</summary>
        public class Ordem
        {
            public int IdOrdemDeServico { get; set; }
            public int NumeroDaOS { get; set; }
            public int? Medicao { get; set; }
            public int? NumeroDoOrcamento { get; set; }
            public System.DateTime DataDaEntrada { get; set; }
            public string SituacaoOS { get; set; }
            public string PlacaOuIdentificacao { get; set; }
            public string NomeDoDepartamento { get; set; }
            public int IdOrdemDeCompra { get; set; }
            public int IdCliente { get; set; }
            public string NomeFantasiaDoCliente { get; set; }
            public int? IdFornecedor { get; set; }
            public string NomeDoFornecedor { get; set; }
            public string NomeFantasiaDoFornecedor { get; set; }
            public string CnpjDoFornecedor { get; set; }
            /// <summary>
            /// Order values are split into parts and services, matching the split of the invoice
            /// values below them.
            /// </summary>
            public decimal ValorLiquidoOSPecas { get; set; }
            public decimal ValorLiquidoOSServicos { get; set; }
            public decimal ValorLiquidoNotasPecas { get; set; }
            public decimal ValorLiquidoNotasServicos { get; set; }
            public decimal ValorIntegrado { get; set; }
            public int NumeroDePendencias { get; set; }
        }
    }
}
