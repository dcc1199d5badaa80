/*
 * Rows of a payables and receivables report, held in a BindingList. Each row has a type, due date,
 * supplier, document and currency. It carries the values to pay and to receive in local and in
 * foreign currency, and a flag for balance rows.
 */
namespace DataTransfer.DTO
{
    public class RelatorioDeContasAPagareReceberDTO
    {
        public System.ComponentModel.BindingList<DataTransfer.DTO.RelatorioDeContasAPagareReceberDTO.Item> Itens { get; set; }

        public class Item
        {
            public string Tipo { get; set; }
            public System.DateTime DataVencimento { get; set; }
            public string NomeFornecedor { get; set; }
            public string NumeroDocumento { get; set; }
            public string NomeDaMoeda { get; set; }
            public decimal ValorPagar { get; set; }
            public decimal ValorReceber { get; set; }
            public decimal ValorPagarEmMoedaEstrangeira { get; set; }
            public decimal ValorReceberEmMoedaEstrangeira { get; set; }

            public bool IsSaldo { get; set; }
        }
    }
}
