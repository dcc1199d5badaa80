/*
 * Names one company and one month of one year for a summary of service receipts.
 */
namespace DataTransfer.DTO
{
    public class ResumoDeRecibosDeServicosDTO
    {
        public int Ano { get; set; }
        public int IdEmpresa { get; set; }
        public int Mes { get; set; }
        public string NomeDaEmpresa { get; set; }
    }
}
