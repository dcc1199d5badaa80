/*
 * Returns item DTOs built from the shared QueryItens query, mostly limited to top-level items (no
 * IdItemPrincipal) by active state or fuel use, and loads one item together with the items that
 * name it as their principal.
 */
using DataAccess.Repository;
using Domain.entity;
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class ItemDeImobilizadoReader : BasicReader
    {
        private List<int> IdsEmpresasPermitidas
        {
            get
            {
                // Each read creates a new EmpresaRepository and queries again, so nothing is
                // cached.
                return new EmpresaRepository().ListaIdsDasEmpresasPermitidas();
            }
        }

        public List<ItemDeImobilizadoDTO> ListaItens(bool incluirAtivos, bool incluirInativos)
        {
            return QueryItens
                .Where(i => i.IdItemPrincipal == null
                            && ((incluirAtivos && i.Ativo) || (incluirInativos && !i.Ativo)))
                .ToList();
        }

        public List<ItemDeImobilizadoDTO> ListaItensQueNaoPossuemComponentes(int idEmpresa)
        {
            return recuperaItensQueNaoPossuemComponentes(idEmpresa).ToList();
        }

        public List<ItemDeImobilizadoDTO> ListaItensQueConsomemCombustivel()
        {
            var query = QueryItens;
            // The filters are combined with AND, so only top-level items that are active and
            // consume fuel are returned.
            query = query.Where(i => i.IdItemPrincipal == null);
            query = query.Where(i => i.Ativo);
            query = query.Where(i => i.ConsomeCombustivel);
            return query.ToList();
        }

        public ItemDeImobilizadoDTO Consulta(int idItem)
        {
            var itemDeImobilizado = QueryItens.FirstOrDefault(i => i.Id == idItem);

            // An unknown id returns null before components are queried.
            if (itemDeImobilizado == null)
                return null;

            // Components are found by a second query and assigned onto the returned DTO.
            itemDeImobilizado.Componentes = QueryItens.Where(i => i.IdItemPrincipal == idItem).ToList();

            return itemDeImobilizado;
        }
    }
}
