/*
 * Outgoing invoice selection: companies, clients and state registrations, each list paired with
 * its own IsFiltrar… flag, plus a period.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeNotasFiscaisDeSaidaDTO
    {
        public bool IsFiltrarEmpresas { get; set; }
        public bool IsFiltrarClientes { get; set; }
        public bool IsFiltrarInscricoesEstaduais { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsClientes { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsInscricoesEstaduais { get; set; } = new System.Collections.Generic.List<int>();
        /// <summary>
        /// The lists and the period are all created up front, so a caller can add to them without a
        /// null check.
        /// </summary>
        public PeriodoDTO Periodo { get; set; } = new PeriodoDTO();
    }
}
