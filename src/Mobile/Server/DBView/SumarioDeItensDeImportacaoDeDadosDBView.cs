/*
 * Maps view_SumarioDeItensDeImportacaoDeDados through LINQ to SQL, a row pairing an import id with
 * its item count.
 */
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
  [Table(Name = "view_SumarioDeItensDeImportacaoDeDados")]
  public class SumarioDeItensDeImportacaoDeDadosDBView
  {
    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdImportacao { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int NumeroDeItens { get; set; }
  }
}
