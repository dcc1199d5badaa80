/*
 * Supplies the listing query for supplier invoices, each with its supplier's name. Rows are
 * ordered by entry date and then by id, so notes entered on the same day keep a fixed order.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.Proxy;

namespace DataAccess.Reader
{
    public partial class NotasFiscaisDeFornecedoresReader
    {
        /// <summary>
        /// An inner join, so a note whose supplier row is missing is left out of the listing.
        /// </summary>
        private IQueryable<NotaFiscalDeFornecedorProxy> QueryNotas =>
            from nota in Db.GetTable<NotaFiscalDeFornecedorEntity>()
            join fornecedor in Db.GetTable<ClienteFornecedorEntity>() on nota.IdFornecedor equals fornecedor.Id
            orderby nota.DataDeEntrada, nota.Id
            select new NotaFiscalDeFornecedorProxy
            {
                Id = nota.Id,
                IdEmpresa = nota.IdEmpresa,
                IdFornecedor = nota.IdFornecedor,
                NomeDoFornecedor = fornecedor.Nome,
                DataDeEmissao = nota.DataDeEmissao,
                DataDeEntrada = nota.DataDeEntrada,
                NumeroNotaFiscal = nota.NumeroNotaFiscal,
                SerieNotaFiscal = nota.SerieNotaFiscal,
                ValorLiquido = nota.ValorLiquido,
                ChaveDeAcesso = nota.ChaveDeAcesso
            };
    }
}
