namespace DataTransfer.DTO
{
    public class FiltroDeImoveisRuraisDTO
    {
        public bool IsFiltrarMunicipios { get; set; }
    }
}
