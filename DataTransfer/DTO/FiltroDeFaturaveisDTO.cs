/*
 * Selection of billable items by situation, company, client, origin, creation period and due
 * period; every list and both periods start non-null.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeFaturaveisDTO
    {
        public bool ConsiderarAguardandoAutorizacao { get; set; }
        public bool ConsiderarAguardandoEncaminhamento { get; set; }
        public bool ConsiderarCancelado { get; set; }
        public bool ConsiderarCompensado { get; set; }
        public bool ConsiderarFaturado { get; set; }
        public bool ConsiderarFaturamentoAutorizado { get; set; }
        /// <summary>
        /// Held alongside the individual Considerar… flags; nothing in this class keeps them
        /// consistent, so a caller may set it together with any of the others.
        /// </summary>
        public bool ConsiderarQualquerSituacao { get; set; }
        public bool ConsiderarRecebidoPorAdiantamento { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsClientes { get; set; } = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Origins are strings, unlike the integer id lists above.
        /// </summary>
        public System.Collections.Generic.List<string> Origens { get; set; } = new System.Collections.Generic.List<string>();
        public PeriodoDTO PeriodoDeCriacao { get; set; } = new PeriodoDTO();
        public PeriodoDTO PeriodoDeVencimento { get; set; } = new PeriodoDTO();
    }
}
