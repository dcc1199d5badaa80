/*
 * Lists the batch destinations linked to the given order-item ids that are not yet tied to any
 * loading-order item.
 */
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class DestinoDeBateladaDeRacaoReader: BasicReader
    {
        public List<DestinoDeBateladaDeRacaoDTO> ListaBateladasDestinadas(IEnumerable<int> idsItensDePedidos)
        {
            // An id passes only if it is in the given set; an empty set matches nothing and
            // returns an empty list.
            IQueryable<DestinoDeBateladaDeRacaoDTO> query = QueryDestinos
                .Where(d => idsItensDePedidos.Contains(d.IdItemDePedido) && d.IdItemOrdemDeCarregamento == null);

            return query.ToList();
        }
    }
}
