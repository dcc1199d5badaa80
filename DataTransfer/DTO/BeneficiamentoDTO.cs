namespace DataTransfer.DTO
{
    public class BeneficiamentoDTO
    {
    }
}
