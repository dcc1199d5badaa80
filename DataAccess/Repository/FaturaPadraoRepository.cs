/*
 * Declares an empty class implementing IFaturaPadraoRepository, which also has no members.
 */
namespace DataAccess.Repository
{
    public class FaturaPadraoRepository : IFaturaPadraoRepository
    {
    }
}
