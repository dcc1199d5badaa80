namespace DataTransfer.DTO
{
    public class FiltroDeAdiantamentosDeClienteDTO
    {
        public bool IsFiltrarPeriodo { get; set; }
    }
}
