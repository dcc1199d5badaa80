/*
 * Maps rows of view_contagemDeArquivosPorOrigem, an origin name and id with a file count, for
 * read-only LINQ to SQL queries.
 */
namespace DataAccess.DBView {
    [System.Data.Linq.Mapping.Table (Name = "view_contagemDeArquivosPorOrigem")]
    public class ContagemDeArquivosPorOrigemDBView {
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string Origem { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdOrigem { get; set; }

        /// <summary>
        /// DbType declares the column as bigint while the property is int, so LINQ to SQL converts
        /// each value on read, and the count must fit in int's range.
        /// </summary>
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never, DbType = "bigint")]
        public int NumeroDeArquivos { get; set; }
    }
}
