/*
 * Maps view_sumarioDescontosNoDestino through LINQ to SQL, a row pairing a delivery-confirmation
 * item id with a discount quantity.
 */
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
  [Table(Name = "view_sumarioDescontosNoDestino")]
  public class SumarioDescontosNoDestinoDBView
  {
    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdItemDeConfirmacaoDeEntrega { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int QuantidadeDesconto { get; set; }
  }
}
