/*
 * A memberless contract, so implementing classes take on no obligations.
 */
namespace DataAccess.Repository
{
    public interface IEventoDeIntegracaoFrotasRepository
    {
    }
}
