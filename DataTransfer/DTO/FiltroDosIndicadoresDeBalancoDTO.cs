/*
 * Balance indicators by companies and period; the list starts empty, the period null.
 */
namespace DataTransfer.DTO
{
    public class FiltroDosIndicadoresDeBalancoDTO
    {
        public bool IsIncluirQualquerEmpresa { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
        public PeriodoDTO Periodo { get; set; }
    }
}
