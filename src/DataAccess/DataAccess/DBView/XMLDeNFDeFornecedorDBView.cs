/*
 * Maps view_XMLDeNFDeFornecedor as query-only pairs of IdNota and IdArquivo. Both are required and
 * neither is a primary key.
 */
using System.Data.Linq.Mapping;


namespace DataAccess.DBView
{
    [Table(Name = "view_XMLDeNFDeFornecedor")]
    public class XMLDeNFDeFornecedorDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdNota { get; set; }
        
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdArquivo { get; set; }
    }
}
