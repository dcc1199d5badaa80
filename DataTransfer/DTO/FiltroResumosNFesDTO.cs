/*
 * Filters NF-e summaries by company and receipt period; PeriodoDeRecebimento is not created by
 * default.
 */
namespace DataTransfer.DTO
{
    public class FiltroResumosNFesDTO
    {
        public int IdEmpresa { get; set; }
        public PeriodoDTO PeriodoDeRecebimento { get; set; }

    }
}
