namespace DataTransfer.DTO
{
    public class FiltroDeContasAReceberPorOrigemDTO
    {
    }
}
