/*
 * Holds ledger lines for clients and suppliers. Each line is tied to a company, a client or
 * supplier, and an accounting account, and opening balance lines are flagged with IsSaldoInicial.
 */
namespace DataTransfer.DTO
{
    public class RazaoDeClienteFornecedorDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.RazaoDeClienteFornecedorDTO.Item> Itens { get; set; }

        public class Item
        {
            public string Descricao { get; set; }
            public bool IsSaldoInicial { get; set; }
            /// <summary>
            /// A plain int, unlike the nullable date and values, so an opening balance line still
            /// carries a number here.
            /// </summary>
            public int IdLancamento { get; set; }
            public System.DateTime? DataReferencia { get; set; }
            public string NumeroDocumento { get; set; }
            public int IdEmpresa { get; set; }
            public int IdClienteFornecedor { get; set; }
            public int IdContaContabil { get; set; }
            public decimal? ValorCredito { get; set; }
            public decimal? ValorDebito { get; set; }
            public decimal? ValorSaldo { get; set; }
        }
    }
}
