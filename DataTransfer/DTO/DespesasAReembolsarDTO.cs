/*
 * Holds expenses to reimburse, each linked to a client and company and optionally to a supplier,
 * invoice, debit note and origin, with totals for the report. CalculaSaldos fills each item's
 * Saldo and the totals from the list in its current order, so the items must already be sorted as
 * wanted. A null list leaves every total at zero.
 */
using System.Linq;
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class DespesasAReembolsarDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.DespesasAReembolsarDTO.Item> Itens { get; set; }

        public class Item
        {
            public System.DateTime DataDoDocumento { get; set; }
            public string Descricao { get; set; }
            public int Id { get; set; }
            public int IdCliente { get; set; }
            public int IdEmpresa { get; set; }
            public int? IdFatura { get; set; }
            public int? IdFornecedor { get; set; }
            public int? IdNotaDeDebito { get; set; }
            public int? IdOrigem { get; set; }
            public string NomeDoFornecedor { get; set; }
            public string NumeroDoDocumento { get; set; }
            public string Origem { get; set; }
            public decimal ValorCredito { get; set; }
            public decimal ValorDebito { get; set; }
            public decimal Saldo { get; set; }
        }
        public decimal TotalDebitos { get; set; }
        public decimal TotalCreditos { get; set; }
        public decimal Saldo { get; set; }
        /// <summary>Each expense's running balance (debits less credits up to it) and the report's totals.</summary>
        public void CalculaSaldos()
        {
            var saldo = 0m;
            foreach (var item in Itens ?? new List<Item>())
            {
                // For example, a debit of 100 followed by a credit of 30 gives running balances of
                // 100 and then 70.
                saldo += item.ValorDebito - item.ValorCredito;
                item.Saldo = saldo;
            }
            // The totals are summed separately from the loop, so in the end Saldo equals
            // TotalDebitos minus TotalCreditos.
            TotalDebitos = (Itens ?? new List<Item>()).Sum(i => i.ValorDebito);
            TotalCreditos = (Itens ?? new List<Item>()).Sum(i => i.ValorCredito);
            Saldo = saldo;
        }
    }
}
