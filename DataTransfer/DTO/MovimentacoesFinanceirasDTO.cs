/*
 * Holds the rows of a financial movements listing. Each row is a movement with its dates, payee,
 * document, value, direction and status, flags for reconciliation and balance rows, and a
 * ValorSaldo that nothing in this class computes.
 */
namespace DataTransfer.DTO
{
    public class MovimentacoesFinanceirasDTO
    {
        /// <summary>
        /// Has no initializer, so it is null until assigned.
        /// </summary>
        public System.Collections.Generic.List<DataTransfer.DTO.MovimentacoesFinanceirasDTO.Item> Itens { get; set; }

        public class Item
        {
            public System.DateTime Data { get; set; }
            public System.DateTime DataVencimento { get; set; }
            public string Descricao { get; set; }
            public int Id { get; set; }
            public int? IdTransferencia { get; set; }
            public string NomeFavorecido { get; set; }
            public string NumeroDoDocumento { get; set; }
            public decimal Valor { get; set; }
            public int? IdConciliacaoDeSaldo { get; set; }
            public bool IsConciliacao { get; set; }
            public bool IsSaldo { get; set; }
            public string Natureza { get; set; }
            public string Situacao { get; set; }
            /// <summary>
            /// A stored figure, filled by whoever builds the rows; it is not derived from Valor
            /// here.
            /// </summary>
            public decimal ValorSaldo { get; set; }
        }
    }
}
