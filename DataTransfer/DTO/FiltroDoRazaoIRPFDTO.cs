/*
 * Income-tax ledger for one account between two dates over companies, starting empty, with a
 * year-end closing switch.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoRazaoIRPFDTO
    {
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public int IdContaContabil { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
        public bool IsConsiderarEncerramentoExercicio { get; set; }
    }
}
