/*
 * Entries that set financial movements beside accounting entries. Each entry carries its date,
 * history and origin. It also holds debit/credit and inflow/outflow amounts, and the running
 * accounting and financial balances.
 */
namespace DataTransfer.DTO
{
    public class ConciliacaoFinanceiroContabilDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ConciliacaoFinanceiroContabilDTO.Lancamento> Lancamentos { get; set; }

        public class Lancamento
        {
            public System.DateTime Data { get; set; }
            public string Historico { get; set; }
            public int? IdAdiantamento { get; set; }
            public int IdLancamento { get; set; }
            /// <summary>
            /// Nullable, like IdAdiantamento: an entry may come from a movement, an advance, or
            /// neither.
            /// </summary>
            public int? IdMovimentacao { get; set; }
            public string OrigemDoLancamento { get; set; }
            /// <summary>
            /// Nullable, so an entry on one side leaves the other side null instead of 0.
            /// </summary>
            public decimal? ValorCredito { get; set; }
            public decimal? ValorDebito { get; set; }
            /// <summary>
            /// Financial inflow and outflow; either may be null.
            /// </summary>
            public decimal? ValorEntrada { get; set; }
            public decimal? ValorSaida { get; set; }
            /// <summary>
            /// Balances are never null, unlike the movement amounts.
            /// </summary>
            public decimal ValorSaldoContabil { get; set; }
            public decimal ValorSaldoFinanceiro { get; set; }
        }
    }
}
