/*
 * A contract with no members, implemented empty by FaturaPadraoRepository.
 */
namespace DataAccess.Repository
{
    public interface IFaturaPadraoRepository
    {
    }
}
