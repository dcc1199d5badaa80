using System.Collections.Generic;
using System.Linq;
using Domain.entity;

namespace DataAccess.DAO
{
    public partial class VersaoDeItemDeOrdemDeCompraDAO
    {
        /// <summary>Every version of the items of a purchase order, by item and version.</summary>
        private List<VersaoDeItemDeOrdemDeCompra> lista(int idOrdem)
        {
            return db.GetTable<VersaoDeItemDeOrdemDeCompra>().Where(versao => versao.IdOrdem == idOrdem)
                .OrderBy(versao => versao.IdItemDeOrdem).ThenBy(versao => versao.Versao).ToList();
        }

        /// <summary>The latest version of one item of a purchase order (null when it has none).</summary>
        private VersaoDeItemDeOrdemDeCompra consulta(int idOrdem, int idItemDeOrdem)
        {
            return db.GetTable<VersaoDeItemDeOrdemDeCompra>().Where(versao => versao.IdOrdem == idOrdem && versao.IdItemDeOrdem == idItemDeOrdem)
                .OrderByDescending(versao => versao.Versao).FirstOrDefault();
        }
    }
}
