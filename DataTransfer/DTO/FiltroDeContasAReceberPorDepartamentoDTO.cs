/*
 * Holds a reference date and a list of client ids, each with its own flag; the list starts null
 * and the date at DateTime.MinValue.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeContasAReceberPorDepartamentoDTO
    {
        public System.DateTime DataDeReferencia { get; set; }
        public bool IsFiltrarClientesDORNEVO { get; set; }
        public bool IsFiltrarDataDeReferencia { get; set; }
        public System.Collections.Generic.List<int> IdsClientesDORNEVO { get; set; }
    }
}
