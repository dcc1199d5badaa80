/*
 * Filter for authorizations of out-of-term entries, by users, creating users and four periods
 * (cancellation, creation, reference and validity), each switched on by its Is flag.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeAutorizacoesDeLancamentoForaDoPrazoDTO
    {
        public bool IsFiltrarPeriodoDeCancelamento { get; set; }
        public bool IsFiltrarPeriodoDeCriacao { get; set; }
        public bool IsFiltrarPeriodoDeReferencia { get; set; }
        public bool IsFiltrarPeriodoDeVigencia { get; set; }
        public bool IsFiltrarUsuarios { get; set; }
        public bool IsFiltrarUsuariosCriadores { get; set; }
        /// <summary>
        /// Unlike the four periods, both user lists start null, so code that turns on user
        /// filtering must also set the list.
        /// </summary>
        public System.Collections.Generic.List<int> IdsUsuarios { get; set; }
        public System.Collections.Generic.List<int> IdsUsuariosCriadores { get; set; }
        public PeriodoDTO PeriodoDeCancelamento { get; set; } = new PeriodoDTO();
        public PeriodoDTO PeriodoDeCriacao { get; set; } = new PeriodoDTO();
        public PeriodoDTO PeriodoDeReferencia { get; set; } = new PeriodoDTO();
        public PeriodoDTO PeriodoDeVigencia { get; set; } = new PeriodoDTO();
    }
}
