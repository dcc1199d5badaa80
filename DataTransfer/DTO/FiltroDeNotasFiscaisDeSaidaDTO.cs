namespace DataTransfer.DTO
{
    public class FiltroDeNotasFiscaisDeSaidaDTO
    {
        public bool IsFiltrarEmpresas { get; set; }
    }
}
