/*
 * Feed loading orders by emission period, which starts null, and three status switches that start
 * false.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeOrdensDeCarregamentoDeRacoesDTO
    {
        public PeriodoDTO PeriodoDeEmissao { get; set; }

        public bool IsConsiderarOrdensAEmbarcar { get; set; }
        public bool IsConsiderarOrdensEmbarcadas { get; set; }
        public bool IsConsiderarOrdensEntregues { get; set; }
    }
}
