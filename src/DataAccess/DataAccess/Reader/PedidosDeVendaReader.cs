/*
 * Lists sales orders that match a filter of issue period, companies and clients, sorted by issue
 * date and then order number. The result is wrapped in a PedidosDeVendaDTO and normalized before
 * it is returned.
 */
using System.Linq;

using Domain.interfaces;
using DataAccess.Context;
using DataAccess.Repository;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class PedidosDeVendaReader : RepositoryBase
    {
        readonly IRepositorio repositorio = new Repositorio();

        public PedidosDeVendaDTO
            ListaPedidosDeVenda(FiltroDePedidosDeVendaDTO filtro)
        {
            // When IsIncluirQualquerEmpresa is set, the repository's allowed company ids are used
            // and filter.IdsEmpresas is ignored.
            var idsEmpresas = filtro.IsIncluirQualquerEmpresa ? repositorio.Empresas.ListaIdsDasEmpresasPermitidas() : filtro.IdsEmpresas;

            // Comparing .Date values makes both ends whole-day inclusive: with DataFinal at 08:00
            // on a day, an order issued at 23:00 that day is still kept.
            var pedidos = QueryPedidos.Where(pedido => pedido.DataDeEmissao.Date >= filtro.Periodo.DataInicial.Date &&
                                                       pedido.DataDeEmissao.Date <= filtro.Periodo.DataFinal  .Date &&
                                                       idsEmpresas.Contains(pedido.IdEmpresa) &&
                                                       (filtro.IsIncluirQualquerCliente || filtro.IdsClientes.Contains(pedido.IdCliente)))
                                      .OrderBy(pedido => pedido.DataDeEmissao)
                                      .ThenBy(pedido => pedido.NumeroDoPedido);

            var dto = new PedidosDeVendaDTO
            {
                Pedidos = pedidos.ToList()
            };

            // Normaliza is called only after Pedidos holds the materialized list.
            dto.Normaliza();

            return dto;
        }
    }
}
