/*
 * Declares the purchase-order repository for its interface; its body holds no members.
 */
namespace DataAccess.Repository
{
    public class OrdemDeCompraRepository : IOrdemDeCompraRepository
    {
    }
}
