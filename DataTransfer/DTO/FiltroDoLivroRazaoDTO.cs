/*
 * General ledger book between two dates for companies and accounts, optionally with opening and
 * closing terms.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoLivroRazaoDTO
    {
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public bool IncluirTermosDeAberturaEEncerramento { get; set; }
        /// <summary>
        /// Starts empty; the DateTime fields start at DateTime.MinValue until set.
        /// </summary>
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
        /// <summary>The accounts asked for; empty for all.</summary>
        public System.Collections.Generic.List<int> IdsContas { get; set; } = new System.Collections.Generic.List<int>();
    }
}
