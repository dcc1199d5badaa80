/*
 * Lists receivable titles with the origin of each, and Normaliza fills each line's Saldo and the
 * three report totals, which stay zero until it runs.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class ContasAReceberPorOrigemDTO
    {
        public List<Item> Itens { get; set; }
        public decimal ValorPrincipal { get; set; }
        public decimal ValorRecebido { get; set; }
        public decimal Saldo { get; set; }

        /// <summary>Works out each title's balance and the report's totals.</summary>
        public void Normaliza()
        {
            Itens = Itens ?? new List<Item>();
            // Saldo is principal minus received, so a title received above its principal gets a
            // negative balance; e.g. 500 principal with 650 received gives -150, which lowers the
            // report's Saldo.
            foreach (var i in Itens) i.Saldo = i.ValorPrincipal - i.ValorRecebido;
            ValorPrincipal = Itens.Sum(i => i.ValorPrincipal);
            ValorRecebido = Itens.Sum(i => i.ValorRecebido);
            // Summing the line balances gives the same as ValorPrincipal minus ValorRecebido at
            // report level, since all three totals come from the same lines.
            Saldo = Itens.Sum(i => i.Saldo);
        }

        public class Item
        {
            public int IdContaAReceber { get; set; }
            public int IdEmpresa { get; set; }
            public int IdCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public string NumeroDocumento { get; set; }
            public System.DateTime DataEmissao { get; set; }
            public System.DateTime DataVencimento { get; set; }
            /// <summary>What gave rise to the title (invoice, contract, ...), or the notes of one imported from the old system.</summary>
            public string Origem { get; set; }
            public int? IdOrigem { get; set; }
            public string Observacoes { get; set; }
            public System.DateTime? DataDoUltimoRecebimento { get; set; }
            public decimal ValorPrincipal { get; set; }
            public decimal ValorRecebido { get; set; }
            public decimal Saldo { get; set; }
        }
    }
}
