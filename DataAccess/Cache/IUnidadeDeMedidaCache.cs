/*
 * Exposes the units of measure only as a dictionary keyed by id.
 */
namespace DataAccess.Cache
{
    public interface IUnidadeDeMedidaCache
    {
        System.Collections.Generic.Dictionary<int, Domain.Estoques.UnidadeDeMedidaBO> UnidadesPorId { get; }
    }
}
