/*
 * Incoming invoice selection by company, supplier and period; all three start non-null, and only
 * the company list has a flag beside it.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeNotasFiscaisDeEntradaDTO
    {
        public bool IsFiltrarEmpresas { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsFornecedores { get; set; } = new System.Collections.Generic.List<int>();
        public PeriodoDTO Periodo { get; set; } = new PeriodoDTO();
    }
}
