/*
 * Exposes, as a query in Id order, the links from a supplier invoice to the notes it references,
 * each link carrying a referenced supplier note id and a referenced outgoing note id.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class NotaFiscalDeCompraReader
    {
        public IQueryable<NotaFiscalDeCompraDTO.NotaReferenciada> QueryNotasReferenciadas => from n in Db.GetTable<NotaReferenciadaPorNotaDeFornecedorEntity>()
            orderby n.Id
            select new NotaFiscalDeCompraDTO.NotaReferenciada { Id = n.Id, IdNota = n.IdNota, IdNotaDeFornecedorReferenciada = n.IdNotaDeFornecedorReferenciada, IdNotaDeSaidaReferenciada = n.IdNotaDeSaidaReferenciada };
    }
}
