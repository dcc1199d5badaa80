/*
 * Delivery-confirmation filter by clients, companies and state registrations, each turned on by
 * its Is flag, over a period, and every list and the period start created.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class FiltroDeConfirmacoesDeEntregaDTO
    {
        public bool IsFiltrarClientes { get; set; }
        public bool IsFiltrarEmpresas { get; set; }
        public bool IsFiltrarInscricoesEstaduais { get; set; }
        public List<int> IdsClientes { get; set; } = new List<int>();
        public List<int> IdsEmpresas { get; set; } = new List<int>();
        public List<int> IdsInscricoesEstaduais { get; set; } = new List<int>();
        public PeriodoDTO Periodo { get; set; } = new PeriodoDTO();
    }
}
