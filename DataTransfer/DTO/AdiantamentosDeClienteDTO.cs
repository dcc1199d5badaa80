/*
 * Carries one client's advances statement as entries with debit, credit and balance values; Data
 * is nullable, and one flag marks an opening-balance entry.
 */
namespace DataTransfer.DTO
{
    public class AdiantamentosDeClienteDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.AdiantamentosDeClienteDTO.Item> Itens { get; set; }

        public class Item
        {
            public int IdLancamento { get; set; }
            public System.DateTime? Data { get; set; }
            public string Descricao { get; set; }
            /// <summary>
            /// Set on the opening-balance entry, as opposed to a posting.
            /// </summary>
            public bool IsSaldoInicial { get; set; }
            public decimal ValorDebito { get; set; }
            public decimal ValorCredito { get; set; }
            public decimal ValorSaldo { get; set; }
        }
    }
}
