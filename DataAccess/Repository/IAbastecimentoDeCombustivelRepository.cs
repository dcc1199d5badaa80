/*
 * A contract with no members, implemented empty by AbastecimentoDeCombustivelRepository.
 */
namespace DataAccess.Repository
{
    public interface IAbastecimentoDeCombustivelRepository
    {
    }
}
