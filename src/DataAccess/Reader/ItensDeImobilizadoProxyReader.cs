/*
 * Lists fixed-asset items limited to the companies the repository reports as allowed, sorted by
 * description, then brand, then model.
 */
using DataAccess.Repository;
using Domain.entity;
using DataTransfer.Proxy;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class ItensDeImobilizadoProxyReader : BasicReader
    {
        private List<int> IdsEmpresasPermitidas
        {
            get
            {
                return new EmpresaRepository().ListaIdsDasEmpresasPermitidas();
            }
        }

        public List<ItemDeImobilizadoProxy> ListaItens()
        {
            var query = QueryItens;
            // Filtering comes before ordering and ToList, so only items of allowed companies are
            // returned.
            query = query.Where(i => IdsEmpresasPermitidas.Contains(i.IdEmpresa));
            query = query.OrderBy(i => i.Descricao).ThenBy(i => i.Marca).ThenBy(i => i.Modelo);
            return query.ToList();
        }
    }
}
