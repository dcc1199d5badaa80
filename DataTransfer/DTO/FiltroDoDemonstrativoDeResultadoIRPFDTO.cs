/*
 * Income-tax result statement for one year up to an end date, by companies (starting empty),
 * grade, ordering and a group switch.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoDemonstrativoDeResultadoIRPFDTO
    {
        public int Ano { get; set; }
        public System.DateTime DataFinal { get; set; }
        public string Grau { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
        public bool IsGrupo { get; set; }
        public string Ordem { get; set; }
    }
}
