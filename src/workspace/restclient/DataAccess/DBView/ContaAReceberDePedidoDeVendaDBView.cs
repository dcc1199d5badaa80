/*
 * Maps view_contaAReceberPedidoDeVenda through LINQ to SQL, linking a receivable id to a
 * sales-order number kept as text.
 */
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
  [Table(Name = "view_contaAReceberPedidoDeVenda")]
  public class ContaAReceberDePedidoDeVendaDBView
  {
    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdContaAReceber { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string NumeroDoPedido { get; set; }
  }
}
