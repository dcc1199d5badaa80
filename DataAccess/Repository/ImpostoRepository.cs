/*
 * Class implementing IImpostoRepository; neither declares any member here.
 */
namespace DataAccess.Repository
{
    public class ImpostoRepository : IImpostoRepository
    {
    }
}
