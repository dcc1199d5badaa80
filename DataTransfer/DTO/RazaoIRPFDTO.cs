/*
 * Holds the ledger of an income tax (IRPF) account across companies and a period. Each Partida is
 * an entry line with a date, nature, history, counterparts as text, debit, credit and balance.
 * Flags mark the opening and closing balance lines.
 */
namespace DataTransfer.DTO
{
    public class RazaoIRPFDTO
    {
        public string DescricaoDaContaContabil { get; set; }
        public string NomesDasEmpresas { get; set; }
        public string Periodo { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.RazaoIRPFDTO.Partida> Partidas { get; set; }

        public class Partida
        {
            public string ContraPartidas { get; set; }
            public string Historico { get; set; }
            public bool IsSaldoFinal { get; set; }
            public bool IsSaldoInicial { get; set; }
            public decimal? ValorCredito { get; set; }
            public decimal? ValorDebito { get; set; }
            public System.DateTime Data { get; set; }
            public int IdContaIRPF { get; set; }
            /// <summary>
            /// Nullable, unlike IdLancamento and IdPartida, so a line can lack this link.
            /// </summary>
            public int? IdLancamentoBaixa { get; set; }
            public int IdLancamento { get; set; }
            public int IdPartida { get; set; }
            public string Natureza { get; set; }
            public string NumeroDocumento { get; set; }
            public decimal? ValorSaldo { get; set; }
        }
    }
}
