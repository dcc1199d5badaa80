/*
 * Maps view_PrimeiroVencimentoDeNotaFiscalDeFornecedor through LINQ to SQL, pairing a supplier
 * invoice id with a non-nullable due date.
 */
using System;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
  [Table(Name = "view_PrimeiroVencimentoDeNotaFiscalDeFornecedor")]
  public class PrimeiroVencimentoDeNotaFiscalDeFornecedorDBView
  {
    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdNota { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public DateTime DataVencimento { get; set; }
  }
}
