/*
 * Declares a repository contract with no members, so implementing it requires nothing.
 */
namespace DataAccess.Repository
{
    public interface IAnaliseDeSoloMacroRepository
    {
    }
}
