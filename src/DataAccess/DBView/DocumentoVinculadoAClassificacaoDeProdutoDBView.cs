/*
 * Maps rows of view_documentoVinculadoAClassificacaoDeProduto, which list a document's type and
 * number against a classification id, for read-only LINQ to SQL queries.
 */
namespace DataAccess.DBView {
    [System.Data.Linq.Mapping.Table (Name = "view_documentoVinculadoAClassificacaoDeProduto")]
    public class DocumentoVinculadoAClassificacaoDeProdutoDBView {
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public int IdClassificacao { get; set; }

        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string Tipo { get; set; }

        /// <summary>
        /// Numero is a string, so document numbers compare and sort as text, where "10" comes
        /// before "9".
        /// </summary>
        [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string Numero { get; set; }
    }
}
