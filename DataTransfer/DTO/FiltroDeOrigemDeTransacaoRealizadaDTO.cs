namespace DataTransfer.DTO
{
    public class FiltroDeOrigemDeTransacaoRealizadaDTO
    {
    }
}
