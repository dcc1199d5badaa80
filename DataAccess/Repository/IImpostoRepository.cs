/*
 * Member-less interface, implemented by the equally member-less ImpostoRepository class.
 */
namespace DataAccess.Repository
{
    public interface IImpostoRepository
    {
    }
}
