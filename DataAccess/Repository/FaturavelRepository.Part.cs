using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;

namespace DataAccess.Repository
{
    public partial class FaturavelRepository
    {
        /// <summary>
        /// The billables of the fleet service orders whose purchase orders (origin "Ordem de Serviço DORNEVO") the supplier
        /// invoice's items receive: the order's billables are those of its client with origin "Ordem de serviço" and its number.
        /// </summary>
        private IQueryable<FaturavelEntity> recuperaFaturaveisVinculadosANotaFiscalDeFornecedor(int idNota)
        {
            var idsOrdens = from item in Db.GetTable<ItemDeNotaFiscalDeFornecedorDBView>()
                            where item.NotaId == idNota && item.OrigemDaOrdemDeCompra == "Ordem de Serviço DORNEVO" && item.IdOrigemDaOrdemDeCompra != null
                            select item.IdOrigemDaOrdemDeCompra.Value;
            return from ordem in Db.GetTable<OrdemDeServicoFrotasEntity>()
                   join faturavel in Db.GetTable<FaturavelEntity>() on new { ordem.IdCliente, IdOrigem = ordem.NumeroDaOS } equals new { faturavel.IdCliente, faturavel.IdOrigem }
                   where idsOrdens.Contains(ordem.Id) && faturavel.Origem == "Ordem de serviço"
                   select faturavel;
        }
    }
}
