/*
 * Maps view_sumarioDescontosNaOrigem through LINQ to SQL, a row pairing a classification id with a
 * discount quantity.
 */
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
  [Table(Name = "view_sumarioDescontosNaOrigem")]
  public class SumarioDescontosNaOrigemDBView
  {

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdClassificacao { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int QuantidadeDesconto { get; set; }
  }
}
