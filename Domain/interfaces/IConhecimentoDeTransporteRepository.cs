namespace Domain.interfaces
{
    public interface IConhecimentoDeTransporteRepository
    {
    }
}
