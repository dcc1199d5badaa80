namespace DataTransfer.DTO
{
    public class ContasAReceberPorClienteDTO
    {
    }
}
