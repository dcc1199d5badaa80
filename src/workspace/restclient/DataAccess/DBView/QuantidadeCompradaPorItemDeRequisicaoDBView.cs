/*
 * Maps view_quantidadeCompradaPorItemDeRequisicao through LINQ to SQL, giving a requisition item's
 * ordered and approved quantities as decimals computed by the view.
 */
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
  [Table(Name = "view_quantidadeCompradaPorItemDeRequisicao")]
  public class QuantidadeCompradaPorItemDeRequisicaoDBView
  {
    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdItemDeRequisicao { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal QuantidadePedida { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal QuantidadeAprovada { get; set; }
  }
}
