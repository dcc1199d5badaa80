namespace DataTransfer.DTO
{
    public class FiltroDeContasAReceberPorClienteDTO
    {
    }
}
