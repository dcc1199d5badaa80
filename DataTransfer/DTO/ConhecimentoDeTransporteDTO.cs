namespace DataTransfer.DTO
{
    public class ConhecimentoDeTransporteDTO
    {
    }
}
