/*
 * Static entry point that creates an ItemDePedidoDeRacaoDAO per call and returns the items for
 * idPedidoDeRacao as a BindingList.
 */
namespace DataAccess.DAO
{
    using System.ComponentModel;
    using Domain.entity;

    public partial class ItemDePedidoDeRacaoDAO : DAO<ItemDePedidoDeRacao>
    {
        #region Public Static Methods

        public static BindingList<ItemDePedidoDeRacao> ListaItensDoPedido(int idPedidoDeRacao)
        {
            return new ItemDePedidoDeRacaoDAO().listaItensDoPedido(idPedidoDeRacao);
        }

        #endregion
    }
}
