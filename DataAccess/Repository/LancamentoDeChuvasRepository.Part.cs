/*
 * Pairs each pluviometro of one fazenda with that date's ChuvaEntity rows through a left join
 * (join into, then DefaultIfEmpty), so gauges without a reading still produce an item. The result
 * is an unexecuted query sorted by gauge name.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public partial class LancamentoDeChuvasRepository
    {
        /// <summary>One item per rain gauge of the farm that is active or already has a reading on the day, with that reading.</summary>
        private IQueryable<LancamentoDeChuvasDTO.Item> recuperaChuvas(int idFazenda, DateTime data)
        {
            // The date filter is applied to the joined set, not in the where clause; moving it
            // there would drop gauges lacking a reading, because chuva is null for them. Data must
            // equal data exactly, and a gauge with two readings that day yields two items.
            return from pluviometro in Db.GetTable<PluviometroEntity>()
                   join c in Db.GetTable<ChuvaEntity>().Where(c => c.Data == data) on pluviometro.Id equals c.IdPluviometro into chuvas
                   from chuva in chuvas.DefaultIfEmpty()
                   where pluviometro.IdFazenda == idFazenda && (pluviometro.Ativo || chuva != null)
                   orderby pluviometro.Nome
                   select new LancamentoDeChuvasDTO.Item
                   {
                       // Id 0 with null TimeStamp and Valor marks a gauge that has no reading on
                       // the date; otherwise all three come from the ChuvaEntity row.
                       Id = chuva == null ? 0 : chuva.Id,
                       TimeStamp = chuva == null ? null : chuva.TimeStamp,
                       IdPluviometro = pluviometro.Id,
                       NomeDoPluviometro = pluviometro.Nome,
                       Valor = chuva == null ? null : chuva.Valor
                   };
        }
    }
}
