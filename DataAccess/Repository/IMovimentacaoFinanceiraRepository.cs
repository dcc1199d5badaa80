/*
 * Declares a repository interface with no members, so implementers owe nothing.
 */
namespace DataAccess.Repository
{
    public interface IMovimentacaoFinanceiraRepository
    {
    }
}
