/*
 * Projects each stored transfer between accounts into a DTO, copying its own columns with no
 * filter, join or ordering, as a query that callers can compose further.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class TransferenciaEntreContasReader
    {
        private IQueryable<TransferenciaEntreContasDTO> QueryTransferenciaDTO =>
            from e in Db.GetTable<TransferenciaEntreContasEntity>()
            select new TransferenciaEntreContasDTO { Id = e.Id, Data = e.Data, IdTipoDeTransferencia = e.IdTipoDeTransferencia, NumeroDoDocumento = e.NumeroDoDocumento, Descricao = e.Descricao, Valor = e.Valor };
    }
}
