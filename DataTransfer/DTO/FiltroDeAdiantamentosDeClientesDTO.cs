/*
 * Client-advance filter that holds only the reference date.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeAdiantamentosDeClientesDTO
    {
        public System.DateTime DataDeReferencia { get; set; }
    }
}
