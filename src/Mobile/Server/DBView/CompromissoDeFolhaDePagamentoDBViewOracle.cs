/*
 * Maps rows of View_CompromissoDeFolhaDePagamento through LINQ to SQL, tying a payroll sheet to a
 * ledger account, supplier and amount, with an optional payable and due date; every column uses
 * UpdateCheck.Never.
 */
using System;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
  [Table(Name = "View_CompromissoDeFolhaDePagamento")]
  public class CompromissoDeFolhaDePagamentoDBView
  {
    [Column(UpdateCheck = UpdateCheck.Never)]
    public int Id { get; set; }

    /// <summary>
    /// Plain bytes here; without IsVersion, LINQ to SQL does not treat it as a row version.
    /// </summary>
    [Column(UpdateCheck = UpdateCheck.Never)]
    public byte[] TimeStamp { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdFolha { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdContaContabil { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdFornecedor { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int? IdContaAPagar { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public DateTime? Vencimento { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal Valor { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int CodigoReduzido { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public string NomeDaContaContabil { get; set; }

  }
}
