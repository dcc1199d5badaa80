namespace DataTransfer.DTO
{
    public class ClassificacaoContabilFactory
    {
    }
}
