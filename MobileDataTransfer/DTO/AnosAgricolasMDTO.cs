/*
 * Carries a list of AnoAgricola values as one transfer object.
 */
namespace MobileDataTransfer.DTO
{
    public class AnosAgricolasMDTO
    {
        public System.Collections.Generic.List<DataTransfer.Constantes.AnoAgricola> AnosAgricolas { get; set; }
    }
}
