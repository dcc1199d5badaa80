/*
 * The latest balance reconciliation of each current account, with its date, balance, user, company
 * and optional business unit, plus the account's name and type for display.
 */
namespace DataTransfer.DTO
{
    public class ConciliacoesDeSaldoDTO
    {
        /// <summary>The latest balance reconciliation of each current account.</summary>
        public System.Collections.Generic.List<Item> Itens { get; set; }

        public class Item
        {
            public int Id { get; set; }
            public byte[] TimeStamp { get; set; }
            /// <summary>
            /// Nullable, so an account that was never reconciled can still appear with no date.
            /// </summary>
            public System.DateTime? Data { get; set; }
            public int IdContaCorrente { get; set; }
            public int IdUsuario { get; set; }
            public decimal Saldo { get; set; }
            public int IdEmpresa { get; set; }
            /// <summary>
            /// Null when the reconciliation is not tied to a business unit.
            /// </summary>
            public int? IdUnidadeDeNegocio { get; set; }
            public string NomeDaContaCorrente { get; set; }
            public string TipoDeConta { get; set; }
        }
    }
}
