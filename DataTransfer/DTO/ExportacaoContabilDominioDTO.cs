/*
 * Holds an accounting export as two lists of text lines, double-entry and single-entry, with its
 * entry count and total value.
 */
namespace DataTransfer.DTO
{
    public class ExportacaoContabilDominioDTO
    {
        public System.Collections.Generic.List<string> LancamentosPartidasDobradas { get; set; }
        public System.Collections.Generic.List<string> LancamentosPartidasSimples { get; set; }
        public int NumeroDeLancamentos { get; set; }
        public decimal ValorTotal { get; set; }
    }
}
