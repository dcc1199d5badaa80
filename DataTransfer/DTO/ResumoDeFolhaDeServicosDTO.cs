/*
 * Names one company and one month of one year for a services payroll summary.
 */
namespace DataTransfer.DTO
{
    public class ResumoDeFolhaDeServicosDTO
    {
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
        public int Ano { get; set; }
        public int Mes { get; set; }
    }
}
