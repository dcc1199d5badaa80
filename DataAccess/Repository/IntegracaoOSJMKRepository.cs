/*
 * Class implementing IIntegracaoOSJMKRepository; neither declares any member here.
 */
namespace DataAccess.Repository
{
    public class IntegracaoOSJMKRepository : IIntegracaoOSJMKRepository
    {
    }
}
