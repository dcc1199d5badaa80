/*
 * Payables filter by companies, suppliers and due period, each paired with an Is flag that turns
 * it on. The lists and the period are created with the filter, so they can be read without a null
 * check.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class FiltroContasAPagarDTO
    {
        public bool IsFiltrarEmpresas { get; set; }
        public List<int> IdsEmpresas { get; set; } = new List<int>();
        public bool IsFiltrarFornecedores { get; set; }
        public List<int> IdsFornecedores { get; set; } = new List<int>();
        public bool IsFiltrarPeriodoDeVencimento { get; set; }
        public PeriodoDTO PeriodoDeVencimento { get; set; } = new PeriodoDTO();
        public bool ObservacoesVisiveis { get; set; }
    }
}
