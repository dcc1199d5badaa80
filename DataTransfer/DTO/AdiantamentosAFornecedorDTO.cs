/*
 * Carries a statement of advances to one supplier as dated rows with document number, type and
 * history. Credit, debit and balance are nullable, so a row may leave any of them empty.
 */
namespace DataTransfer.DTO
{
    public class AdiantamentosAFornecedorDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.AdiantamentosAFornecedorDTO.Item> Itens { get; set; }

        public class Item
        {
            public int Id { get; set; }
            public System.DateTime Data { get; set; }
            public string NumeroDocumento { get; set; }
            public string Tipo { get; set; }
            public string Historico { get; set; }
            /// <summary>
            /// Nullable, unlike the amounts in the client statement, so a row can carry no balance
            /// at all.
            /// </summary>
            public decimal? Saldo { get; set; }
            public decimal? ValorCredito { get; set; }
            public decimal? ValorDebito { get; set; }
        }
    }
}
