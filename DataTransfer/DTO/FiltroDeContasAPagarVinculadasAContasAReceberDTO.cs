/*
 * Holds the selection for payables tied to receivables; both periods start as new instances, while
 * both id lists start null.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeContasAPagarVinculadasAContasAReceberDTO
    {
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; }
        public System.Collections.Generic.List<int> IdsClientes { get; set; }
        public PeriodoDTO PeriodoDeEmissao { get; set; } = new PeriodoDTO();
        public PeriodoDTO PeriodoDeVencimento { get; set; } = new PeriodoDTO();
    }
}
