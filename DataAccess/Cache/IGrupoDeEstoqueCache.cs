/*
 * Exposes the stock groups both as a list and as a dictionary keyed by id.
 */
namespace DataAccess.Cache
{
    public interface IGrupoDeEstoqueCache
    {
        System.Collections.Generic.List<Domain.Estoques.GrupoDeEstoqueBO> Grupos { get; }
        System.Collections.Generic.Dictionary<int, Domain.Estoques.GrupoDeEstoqueBO> GruposPorId { get; }
    }
}
