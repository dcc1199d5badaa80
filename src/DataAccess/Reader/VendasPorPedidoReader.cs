/*
 * Builds a sales-by-order result by filtering orders on emission date, company, client and stock
 * item. The orders are sorted by date and then by order number, loaded into a VendasPorPedidoDTO,
 * and Normaliza is called on it before it is returned.
 */
using System.Linq;
using DataTransfer.DTO;
using DataAccess.Repository;
using Domain.entity;
using Domain.interfaces;
using DataAccess.Context;
using DataAccess.Entity;
using System;

namespace DataAccess.Reader
{
    public partial class VendasPorPedidoReader : RepositoryBase
    {
        readonly IRepositorio repositorio = new Repositorio();


        public VendasPorPedidoDTO ListaVendasPorPedido(FiltroDeVendasPorPedidoDTO filtro)
        {
            // When any company is allowed, the ids come from the repository's permitted list, so
            // the company filter is always applied.
            var idsEmpresas    = filtro.IsIncluirQualquerEmpresa        ? repositorio.Empresas.ListaIdsDasEmpresasPermitidas()
                                                                        : filtro.IdsEmpresas;
            // Comparing .Date makes both ends whole-day inclusive. With a DataFinal of 09:00, an
            // order issued at 18:00 the same day still counts.
            var query          = from pedido in QueryPedidos
                                 where pedido.DataDeEmissao.Date >= filtro.Periodo.DataInicial.Date
                                   && pedido.DataDeEmissao.Date <= filtro.Periodo.DataFinal.Date
                                   && idsEmpresas.Contains(pedido.IdEmpresa)
                                   && (filtro.IsIncluirQualquerCliente      || filtro.IdsClientes.Contains(pedido.IdCliente))
                                   && (filtro.IsIncluirQualquerItemDeEstoque || filtro.IdsItensDeEstoque.Contains(pedido.IdItemDeEstoque))
                                 orderby pedido.DataDeEmissao, pedido.NumeroDoPedido
                                 select pedido;
            var vendasPorPedido = new VendasPorPedidoDTO() { Pedidos = query.ToList() };
            vendasPorPedido.Normaliza();
            return vendasPorPedido;
        }
    }
}
