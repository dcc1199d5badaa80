namespace Domain.entity
{
    public class ParametroDeClassificacaoDeGraos
    {
    }
}
