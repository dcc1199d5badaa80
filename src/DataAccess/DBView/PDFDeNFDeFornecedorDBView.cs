/*
 * Reads rows of view_PDFDeNFDeFornecedor as read-only LINQ to SQL objects holding two non-nullable
 * int columns, IdNota and IdArquivo.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using DataTransfer.Helper;
using DataTransfer.Interface;
using Infra.View;
using Newtonsoft.Json;

namespace DataAccess.DBView
{
    [Table(Name = "view_PDFDeNFDeFornecedor")]
    public class PDFDeNFDeFornecedorDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdNota { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdArquivo { get; set; }
    }
}
