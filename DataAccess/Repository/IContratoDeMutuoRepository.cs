/*
 * An empty interface that declares no methods or properties for implementers.
 */
namespace DataAccess.Repository
{
    public interface IContratoDeMutuoRepository
    {
    }
}
