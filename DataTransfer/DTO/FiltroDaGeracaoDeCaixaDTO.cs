/*
 * Cash-generation filter by checking accounts, companies and business units over a period. Each id
 * list is paired with an Is flag that turns it on, and all the lists and the period start created,
 * not null.
 */
namespace DataTransfer.DTO
{
    public class FiltroDaGeracaoDeCaixaDTO
    {
        public System.Collections.Generic.List<int> IdsContasCorrentes { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsUnidadesDeNegocio { get; set; } = new System.Collections.Generic.List<int>();
        public PeriodoDTO Periodo { get; set; } = new PeriodoDTO();
        public bool IsFiltrarContasCorrentes { get; set; }
        public bool IsFiltrarEmpresas { get; set; }
        public bool IsFiltrarUnidadesDeNegocio { get; set; }
    }
}
