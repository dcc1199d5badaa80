/*
 * Receivables summary by companies, with a flag and a list that starts null.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoResumoDeContasAReceberDTO
    {
        public bool IsFiltrarEmpresas { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; }

    }
}
