namespace Domain.ContabilidadeGerencial
{
    public class CodificacaoContabilBO
    {
    }
}
