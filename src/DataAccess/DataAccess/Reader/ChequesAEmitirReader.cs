/*
 * Reads cheques to be issued as DTOs through one shared projected query that both public methods
 * narrow further. The listing filters by current account and sorts; the lookup filters by id and
 * takes the first match.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public class ChequesAEmitirReader : BasicReader
    {
        private IQueryable<ChequeAEmitirDTO> QueryChequesDTO
        {
            get
            {
                // The projection stays inside the IQueryable, so later Where and OrderBy calls
                // compose onto it before it runs.
                IQueryable<ChequeAEmitirDTO> query = Db.GetTable<ChequeAEmitirEntity>()
                                                       .Select(cheque => new ChequeAEmitirDTO
                                                                         {
                                                                             Data = cheque.Data,
                                                                             Id = cheque.Id,
                                                                             IdClienteFornecedor = cheque.IdClienteFornecedor,
                                                                             IdContaCorrente = cheque.IdContaCorrente,
                                                                             NomeDoFavorecido = cheque.NomeDoFavorecido,
                                                                             TimeStamp = cheque.TimeStamp,
                                                                             Valor = cheque.Valor
                                                                         });

                return query;
            }
        }

        public List<ChequeAEmitirDTO> ListaChequesAEmitir(int idContaCorrente)
        {
            IQueryable<ChequeAEmitirDTO> query = QueryChequesDTO;

            query = query.Where(c => c.IdContaCorrente == idContaCorrente);
            // Ordering by Id after Data keeps cheques with the same date in a fixed order.
            query = query.OrderBy(c => c.Data).ThenBy(c => c.Id);

            return query.ToList();
        }

        public ChequeAEmitirDTO ConsultaChequeAEmitir(int idChequeAEmitir)
        {
            IQueryable<ChequeAEmitirDTO> query = QueryChequesDTO;

            query = query.Where(c => c.Id == idChequeAEmitir);

            // Returns null when no cheque has the given id.
            return query.FirstOrDefault();
        }
    }
}
