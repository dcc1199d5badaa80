namespace DataTransfer.DTO
{
    public class FiltroDeContasAPagarVinculadasAContasAReceberDTO
    {
    }
}
