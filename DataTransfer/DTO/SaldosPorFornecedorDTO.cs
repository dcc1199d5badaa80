/*
 * Lists balances per supplier: amounts to pay, not yet due and overdue, and two paid amounts, with
 * the supplier's CNPJ or CPF and category.
 */
namespace DataTransfer.DTO
{
    public class SaldosPorFornecedorDTO
    {
        public System.Collections.Generic.List<Item> Itens { get; set; }


        public class Item
        {
            public string Categoria { get; set; }
            /// <summary>
            /// CnpjDoFornecedor and CpfDoFornecedor are separate fields, and nothing here requires
            /// either one to be filled.
            /// </summary>
            public string CnpjDoFornecedor { get; set; }
            public string CpfDoFornecedor { get; set; }
            public int IdFornecedor { get; set; }
            public string NomeDoFornecedor { get; set; }
            public decimal SaldoAPagar { get; set; }
            public decimal SaldoAVencer { get; set; }
            public decimal SaldoVencido { get; set; }
            public decimal ValorPago15Dias { get; set; }
            public decimal ValorPago30Dias { get; set; }
        }
    }
}
