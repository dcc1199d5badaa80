/*
 * Client or supplier ledger, told apart by IsCliente, over companies, parties, ledger accounts and
 * a period, with IsFiltrar… flags beside three of them.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoRazaoDeClienteFornecedorDTO
    {
        /// <summary>
        /// The period and all three lists start null.
        /// </summary>
        public PeriodoDTO Periodo { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; }
        public System.Collections.Generic.List<int> IdsClientesFornecedores { get; set; }
        public System.Collections.Generic.List<int> IdsContasContabeis { get; set; }

        public bool IsCliente { get; set; }
        public bool IsFiltrarContasContabeis { get; set; }
        public bool IsFiltrarEmpresas { get; set; }
        public bool IsFiltrarPeriodo { get; set; }
        public bool IsIncluirPrevisoes { get; set; }
    }
}
