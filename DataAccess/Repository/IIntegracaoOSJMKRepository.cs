/*
 * Member-less interface, implemented by the equally member-less IntegracaoOSJMKRepository class.
 */
namespace DataAccess.Repository
{
    public interface IIntegracaoOSJMKRepository
    {
    }
}
