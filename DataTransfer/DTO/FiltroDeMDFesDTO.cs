/*
 * MDF-e selection by company, state registration and period, with an "any" flag beside each list.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeMDFesDTO
    {
        public bool IsIncluirQualquerEmpresa { get; set; }
        public bool IsIncluirQualquerInscricao { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<int> IdsInscricoes { get; set; } = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Unlike the two lists, the period starts null.
        /// </summary>
        public PeriodoDTO Periodo { get; set; }
    }
}
