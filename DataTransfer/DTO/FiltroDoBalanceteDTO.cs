/*
 * Trial balance selection by companies, grade and result criterion between two optional dates; the
 * company list starts empty, not null.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoBalanceteDTO
    {
        public string CriterioDeApuracaoDoResultado { get; set; }
        public System.DateTime? DataFinal { get; set; }
        public System.DateTime? DataInicial { get; set; }
        public int IdGrau { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
        public bool IncluirContasSemSaldo { get; set; }
    }
}
