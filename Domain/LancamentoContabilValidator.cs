namespace Domain
{
    public class LancamentoContabilValidator
    {
    }
}
