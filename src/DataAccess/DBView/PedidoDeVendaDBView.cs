/*
 * Read-only LINQ to SQL mapping of view_pedidoDeVenda, giving each order id together with the
 * decimal value of its items.
 */
namespace DataAccess.DBView
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;

    [Table(Name = "view_pedidoDeVenda")]
    public class PedidoDeVendaDBView
    {

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdPedido { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public decimal ValorDosItens { get; set; }
    }
}
