/*
 * Reads a receipt by its origin name and origin id, and fills in the receipt number placeholder in
 * the text with the receipt's database id before returning it.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Infra.TypeExtension;
namespace DataAccess.Reader
{
    public class ReciboReader : BasicReader
    {
        private IQueryable<ReciboDTO> QueryRecibos
        {
            get
            {
                // A new deferred projection is built on each access; nothing runs until a query
                // operator such as FirstOrDefault executes it.
                IQueryable<ReciboDTO> queryRecibos = from recibo in Db.GetTable<ReciboEntity>()
                                                     select new ReciboDTO
                                                                {
                                                                        Id = recibo.Id,
                                                                        DataDeEmissao = recibo.DataDeEmissao,
                                                                        IdOrigem = recibo.IdOrigem,
                                                                        Origem = recibo.Origem,
                                                                        Valor = recibo.Valor,
                                                                        Texto = recibo.Texto,
                                                                        TimeStamp = recibo.TimeStamp
                                                                };

                return queryRecibos;
            }
        }
        public ReciboDTO ConsultaRecibo(string origem, int idOrigem)
        {
            // With no ordering, if several receipts share the origin and id, the one returned is
            // whichever comes first from the database. When none matches, null is returned
            // unchanged.
            var recibo = QueryRecibos.FirstOrDefault(r => r.Origem == origem && r.IdOrigem == idOrigem);
            if (recibo != null)
                recibo.Texto = recibo.Texto.Replace("[Numero do Recibo]", recibo.Id.ToString());

            return recibo;
        }
    }
}
