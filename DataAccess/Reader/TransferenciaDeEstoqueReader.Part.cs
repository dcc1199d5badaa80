/*
 * Exposes every stored stock transfer as a composable query of DTOs. Each DTO is a field-by-field
 * copy of its row, with no filter, join or ordering.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class TransferenciaDeEstoqueReader
    {
        private IQueryable<TransferenciaDeEstoqueDTO> QueryTransferencias =>
            from e in Db.GetTable<TransferenciaDeEstoqueEntity>()
            select new TransferenciaDeEstoqueDTO { Id = e.Id, DataReferencia = e.DataReferencia, IdLocalDeOrigem = e.IdLocalDeOrigem, IdLocalDeDestino = e.IdLocalDeDestino, IdItemDeEstoque = e.IdItemDeEstoque, NumeroDoLote = e.NumeroDoLote, Quantidade = e.Quantidade, NumeroDocumento = e.NumeroDocumento };
    }
}
