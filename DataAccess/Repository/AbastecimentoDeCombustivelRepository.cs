/*
 * Declares an empty class implementing IAbastecimentoDeCombustivelRepository, which also has no
 * members.
 */
namespace DataAccess.Repository
{
    public class AbastecimentoDeCombustivelRepository : IAbastecimentoDeCombustivelRepository
    {
    }
}
