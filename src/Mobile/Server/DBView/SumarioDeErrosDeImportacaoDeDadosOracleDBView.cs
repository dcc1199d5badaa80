/*
 * Maps view_SumarioDeErrosDeImportacaoDeDados through LINQ to SQL, a row pairing an import id with
 * its error count.
 */
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
  [Table(Name = "view_SumarioDeErrosDeImportacaoDeDados")]
  public class SumarioDeErrosDeImportacaoDeDadosDBView
  {
    [Column(UpdateCheck = UpdateCheck.Never)]
    public int IdImportacao { get; set; }

    [Column(UpdateCheck = UpdateCheck.Never)]
    public int NumeroDeErros { get; set; }
  }
}
