namespace DataTransfer.DTO
{
    public class FiltroDeContasAReceberPorOrigemDTO
    {
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; }
        public PeriodoDTO PeriodoDeVencimento { get; set; } = new PeriodoDTO();
        /// <summary>Only the titles with principal still to receive.</summary>
        public bool IsSomenteEmAberto { get; set; }
    }
}
