namespace DataTransfer.DTO
{
    public class AdiantamentoAFornecedorDTO
    {
    }
}
