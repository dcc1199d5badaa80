/*
 * Municipality ids with a flag beside them; the list starts null.
 */
namespace DataTransfer.DTO
{
    public class FiltroDeImoveisRuraisDTO
    {
        public bool IsFiltrarMunicipios { get; set; }
        public System.Collections.Generic.List<int> IdsMunicipios { get; set; }
    }
}
