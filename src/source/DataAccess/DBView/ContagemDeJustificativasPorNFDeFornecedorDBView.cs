/*
 * Maps rows of view_contagemDeJustificativasPorNFDeFornecedor to an IdNota and four int columns
 * for LINQ to SQL reads.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DataAccess.DBView
{
    [Table(Name = "view_contagemDeJustificativasPorNFDeFornecedor")]
    public class ContagemDeJustificativasPorNFDeFornecedorDBView
    {
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int IdNota { get; set; }

        /// <summary>
        /// NfPdf, NfXml, Rse and AutorizacaoDeServico are all non-nullable int, so each must be
        /// non-NULL in every row.
        /// </summary>
        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NfPdf { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int NfXml { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int Rse { get; set; }

        [Column(UpdateCheck = UpdateCheck.Never)]
        public int AutorizacaoDeServico { get; set; }
    }
}
