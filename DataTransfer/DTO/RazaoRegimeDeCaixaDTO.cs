/*
 * Holds a cash-basis ledger for an account. Header text describes the companies, business units,
 * cost centers and period. Each detail line has a date, payee, origin, counterpart, debit, credit
 * and balance.
 */
namespace DataTransfer.DTO
{
    public class RazaoRegimeDeCaixaDTO
    {
        public string DescricaoDaContaContabil { get; set; }
        public string NomesDasEmpresas { get; set; }
        public string NomesDasUnidadesDeNegocios { get; set; }
        public string NomesDosCentrosDeCustos { get; set; }
        public string Periodo { get; set; }
        /// <summary>
        /// Starts as an empty list, so lines can be added without first creating or null-checking
        /// it.
        /// </summary>
        public System.Collections.Generic.List<Detalhe> Detalhes { get; set; } = new System.Collections.Generic.List<Detalhe>();

        public class Detalhe
        {
            public string Historico { get; set; }
            public bool IsSaldoFinal { get; set; }
            public bool IsSaldoInicial { get; set; }
            public decimal? ValorCredito { get; set; }
            public decimal? ValorDebito { get; set; }
            public decimal? ValorSaldo { get; set; }
            public System.DateTime? Data { get; set; }
            public string NomeFavorecido { get; set; }
            public string Origem { get; set; }
            public string ContraPartida { get; set; }
        }
    }
}
