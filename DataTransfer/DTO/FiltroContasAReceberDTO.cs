/*
 * Receivables filter by company, client, due period and receipt period, each paired with an Is
 * flag that turns it on. The lists and both periods are created with the filter, so none is null
 * unless a caller sets it to null.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class FiltroContasAReceberDTO
    {
        public bool IsFiltrarEmpresas { get; set; }
        public List<int> IdsEmpresas { get; set; } = new List<int>();
        public bool IsFiltrarClientes { get; set; }
        public List<int> IdsClientes { get; set; } = new List<int>();
        public bool IsFiltrarPeriodoDeVencimento { get; set; }
        public PeriodoDTO PeriodoDeVencimento { get; set; } = new PeriodoDTO();
        /// <summary>Only the titles received in the period, with what was received in it.</summary>
        public bool IsFiltrarPeriodoDeRecebimento { get; set; }
        public PeriodoDTO PeriodoDeRecebimento { get; set; } = new PeriodoDTO();
    }
}
