namespace DataTransfer.DTO
{
    public class FiltroDeNotasFiscaisDeEntradaDTO
    {
        public bool IsFiltrarEmpresas { get; set; }
    }
}
