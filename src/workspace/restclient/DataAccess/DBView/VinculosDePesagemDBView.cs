/*
 * Maps view_VinculosDePesagem through LINQ to SQL: per weighing, a document count plus the linked
 * weight split into entry and exit totals.
 */
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
  [Table(Name = "view_VinculosDePesagem")]
  public class VinculosDePesagemDBView
  {
    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdPesagem { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int NumeroDeDocumentos { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal PesoVinculadoEntrada { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public decimal PesoVinculadoSaida { get; set; }
  }
}
