/*
 * Reads sales orders as PedidoDeVendaDTO objects with the company name and client trade name
 * joined in. Both ConsultaPedido overloads find one order in QueryPedidos, return null if there is
 * none, and otherwise fill Itens from QueryItens ordered by item Id.
 */
using System.Linq;

using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class PedidoDeVendaReader : RepositoryBase
    {
        public IQueryable<PedidoDeVendaDTO> QueryPedidos
        {
            get
            {
                // Inner joins: an order whose IdEmpresa or IdCliente has no matching row is left
                // out. The client's Nome is taken from NomeFantasia.
                var pedidos = from pedido  in Db.GetTable<PedidoDeVendaEntity>()
                              join empresa in Db.GetTable<EmpresaEntity>()       on pedido.IdEmpresa equals empresa.Id
                              join cliente in Db.GetTable<ClienteFornecedorEntity>() on pedido.IdCliente equals cliente.Id
                              select new PedidoDeVendaDTO
                              {
                                  DataDeEmissao   = pedido.DataDeEmissao,
                                  Id              = pedido.Id,
                                  NumeroDoPedido  = pedido.NumeroDoPedido,
                                  InfoEmpresa     = new PedidoDeVendaDTO.Empresa
                                  {
                                      Id   = pedido.IdEmpresa,
                                      Nome = empresa.Nome,
                                  },
                                  InfoCliente     = new PedidoDeVendaDTO.Cliente
                                  {
                                      Id   = pedido.IdCliente,
                                      Nome = cliente.NomeFantasia,
                                  }
                              };

                return pedidos;
            }
        }

        public PedidoDeVendaDTO ConsultaPedido(int idPedido)
        {
            var pedido = QueryPedidos.FirstOrDefault(p => p.Id == idPedido);

            // The item query runs only for an order that was found.
            if (pedido == null)
                return null;

            // Ordering by item Id keeps the items in the same order on every call.
            pedido.Itens = QueryItens.Where(i => i.IdPedido == idPedido)
                                     .OrderBy(i => i.Id)
                                     .ToList();

            return pedido;
        }

        public PedidoDeVendaDTO ConsultaPedido(int idEmpresa, string numeroDoPedido)
        {
            // Order numbers are matched within a single company, so the same NumeroDoPedido under
            // another IdEmpresa is not returned.
            var pedidos = QueryPedidos.Where(p => p.InfoEmpresa.Id == idEmpresa && p.NumeroDoPedido == numeroDoPedido);
            var pedido  = pedidos.FirstOrDefault();

            if (pedido == null)
                return null;

            // Items are filtered by the Id of the order that was found, because the caller passed
            // only a company and order number.
            pedido.Itens = QueryItens.Where(i => i.IdPedido == pedido.Id)
                                     .OrderBy(i => i.Id)
                                     .ToList();

            return pedido;
        }
    }
}
