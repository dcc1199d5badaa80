/*
 * Maps view_SumarioDeItensDeExportacaoDeDados through LINQ to SQL, a row pairing an export id with
 * its item count.
 */
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
  [Table(Name = "view_SumarioDeItensDeExportacaoDeDados")]
  public class SumarioDeItensDeExportacaoDeDadosDBView
  {
    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdExportacao { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int NumeroDeItens { get; set; }
  }
}
