namespace DataTransfer.DTO
{
    public class FiltroDeRecebimentosDeTitulosDTO
    {
    }
}
