namespace DataTransfer.DTO
{
    public class FiltroDeConsumosDeRacoesDaPecuariaDTO
    {
    }
}
