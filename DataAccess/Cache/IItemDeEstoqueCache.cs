/*
 * Exposes the stock items both as a list and as a dictionary keyed by id.
 */
namespace DataAccess.Cache
{
    public interface IItemDeEstoqueCache
    {
        System.Collections.Generic.List<Domain.Estoques.ItemDeEstoqueBO> Itens { get; }
        System.Collections.Generic.Dictionary<int, Domain.Estoques.ItemDeEstoqueBO> ItensPorId { get; }
    }
}
