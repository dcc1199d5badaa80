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
    }
}
