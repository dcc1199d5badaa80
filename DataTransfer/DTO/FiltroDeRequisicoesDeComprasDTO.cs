/*
 * Purchase requisitions chosen along two status axes, purchase and delivery, each with four
 * IsConsiderar… switches and one IsFiltrar… master flag.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeRequisicoesDeComprasDTO
    {
        public bool IsConsiderarComprasConcluidas { get; set; }
        public bool IsConsiderarComprasEmAndamento { get; set; }
        public bool IsConsiderarComprasEncerradas { get; set; }
        public bool IsConsiderarComprasNaoIniciadas { get; set; }
        public bool IsConsiderarEntregasConcluidas { get; set; }
        public bool IsConsiderarEntregasEmAndamento { get; set; }
        public bool IsConsiderarEntregasEncerradas { get; set; }
        public bool IsConsiderarEntregasNaoIniciadas { get; set; }
        /// <summary>
        /// All ten flags start false on a new instance.
        /// </summary>
        public bool IsFiltrarSituacoesDasCompras { get; set; }
        public bool IsFiltrarSituacoesDasEntregas { get; set; }
    }
}
