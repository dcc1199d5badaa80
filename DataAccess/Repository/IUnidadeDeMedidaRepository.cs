namespace DataAccess.Repository
{
    public interface IUnidadeDeMedidaRepository
    {
    }
}
