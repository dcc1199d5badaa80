/*
 * Income-tax ledger book with the same fields as the general ledger filter, its account and
 * company lists both starting empty.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoLivroRazaoIRPFDTO
    {
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public System.Collections.Generic.List<int> IdsContas { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
        public bool IncluirTermosDeAberturaEEncerramento { get; set; }
    }
}
