/*
 * Projects each stored animal transfer into a DTO holding its origin and destination movement ids
 * and its weighing-vaccination id, with no filter or join.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class TransferenciaDeAnimaisReader
    {
        private IQueryable<TransferenciaDeAnimaisDTO> QueryTransferencias =>
            from e in Db.GetTable<TransferenciaDeAnimaisEntity>()
            select new TransferenciaDeAnimaisDTO { Id = e.Id, IdMovimentoDeOrigem = e.IdMovimentoDeOrigem, IdMovimentoDeDestino = e.IdMovimentoDeDestino, IdPesagemVacinacao = e.IdPesagemVacinacao };
    }
}
