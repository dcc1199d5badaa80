/*
 * Loads and saves feed orders through static entry points, each of which builds a fresh DAO
 * instance and forwards to a private method. Saving is handed to the base DAO's static Save.
 * Reading joins the order to its Granja row and copies the farm's name onto the order before
 * returning it.
 */
using System;
using System.ComponentModel.Design;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;
using DataAccess.queryHelper;

namespace DataAccess.DAO
{
    public class PedidoDeRacaoDAO : DAO<PedidoDeRacao>
    {
        public static PedidoDeRacao Save(PedidoDeRacao pedidoDeRacao)
        {
            return new PedidoDeRacaoDAO().save(pedidoDeRacao);
        }

        public static PedidoDeRacao Get(int idPedidoDeRacao)
        {
            return new PedidoDeRacaoDAO().get(idPedidoDeRacao);
        }

        private PedidoDeRacao save(PedidoDeRacao pedidoDeRacao)
        {
            return DAO<PedidoDeRacao>.Save(pedidoDeRacao);
        }

        private PedidoDeRacao get(int idPedidoDeRacao)
        {
            var pedidos = this.db.GetTable<PedidoDeRacao>();
            var granjas = this.db.GetTable<Granja>();
            // This is an inner join, so an order whose IdGranja matches no Granja gives no row and
            // is reported as not found, just like an unknown id.
            var pedidosComGranja =
                from pedido in pedidos
                join granja in granjas on pedido.IdGranja equals granja.Id
                where pedido.Id == idPedidoDeRacao
                select  new {pedido, granja};
            var consulta = pedidosComGranja.FirstOrDefault();
            
            if (consulta == null)
                throw new Exception("Pedido não encontrado!");
            
            // NomeDaGranja is filled from the joined row, so the caller gets the farm name without
            // a second query.
            consulta.pedido.NomeDaGranja = consulta.granja.Nome;
            
            return consulta.pedido;
            
        }
    }
}
