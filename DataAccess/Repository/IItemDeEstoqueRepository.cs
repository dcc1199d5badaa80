/*
 * Contract for ItemDeEstoqueBO lookups: one by id, the full list, a set of ids, or the items of
 * given group ids.
 */
using System.Collections.Generic;
using Domain.Estoques;
namespace DataAccess.Repository
{
    public interface IItemDeEstoqueRepository
    {
            ItemDeEstoqueBO Consulta(int idItem);
        List<ItemDeEstoqueBO> Lista();
        List<ItemDeEstoqueBO> Lista(IEnumerable<int> idsItens);

        List<ItemDeEstoqueBO> ListaItensDosGrupos(IEnumerable<int> idsGrupos);
    }
}
