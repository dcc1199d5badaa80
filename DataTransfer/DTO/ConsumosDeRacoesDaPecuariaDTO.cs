namespace DataTransfer.DTO
{
    public class ConsumosDeRacoesDaPecuariaDTO
    {
    }
}
