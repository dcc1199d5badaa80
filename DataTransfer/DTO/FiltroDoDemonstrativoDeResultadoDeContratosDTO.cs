/*
 * Contract result statement between a start month and an end month, both kept as strings, plus
 * grade and ordering.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoDemonstrativoDeResultadoDeContratosDTO
    {
        /// <summary>"Analítico", "Sintético" or "Analítico sem hierarquia".</summary>
        public string Grau { get; set; }
        public string MesFinal { get; set; }
        public string MesInicial { get; set; }
        public string Ordem { get; set; }
    }
}
