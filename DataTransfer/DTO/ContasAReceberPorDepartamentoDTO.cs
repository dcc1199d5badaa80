/*
 * Holds receivables grouped by company, client, optional fleet client and department, with
 * overdue, upcoming and total amounts; the three report totals stay zero until Normaliza runs.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class ContasAReceberPorDepartamentoDTO
    {
        public List<Item> Itens { get; set; }
        public decimal ValorTotal { get; set; }
        public decimal ValorVencido { get; set; }
        public decimal ValorAVencer { get; set; }

        /// <summary>Lines without a department or fleet client show blank names; the totals add up the lines.</summary>
        public void Normaliza()
        {
            Itens = Itens ?? new List<Item>();
            foreach (var i in Itens)
            {
                // Only nulls become empty strings; names already set are kept, and unlike the
                // per-client report no line is dropped or reordered.
                i.NomeDoDepartamento = i.NomeDoDepartamento ?? "";
                i.NomeDoClienteDORNEVO = i.NomeDoClienteDORNEVO ?? "";
            }
            // Sums run over every line, zero ones included; e.g. lines of 100 and 250 give
            // ValorTotal 350. Each total is summed on its own, not derived from the other two.
            ValorTotal = Itens.Sum(i => i.ValorTotal);
            ValorVencido = Itens.Sum(i => i.ValorVencido);
            ValorAVencer = Itens.Sum(i => i.ValorAVencer);
        }

        public class Item
        {
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public int IdCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public string CnpjDoCliente { get; set; }
            public string CpfDoCliente { get; set; }
            public int? IdClienteDORNEVO { get; set; }
            public string NomeDoClienteDORNEVO { get; set; }
            public string NomeDoDepartamento { get; set; }
            public decimal ValorTotal { get; set; }
            public decimal ValorVencido { get; set; }
            public decimal ValorAVencer { get; set; }
        }
    }
}
