/*
 * Summarises stock-log rows still waiting for recalculation, those with a null DataRecalculo, into
 * one record per location, item and lot number.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public class LogEstoqueRepository : RepositoryBase
    {
        public List<LogEstoqueDTO> ListaLogsNaoRecalculados()
        {
            IQueryable<LogEstoqueEntity> pendentes = from log in Db.GetTable<LogEstoqueEntity>()
                                                     where log.DataRecalculo == null
                                                     select log;

            // The grouping runs in the database. Pending logs with Ids 5, 8 and 12 for the same
            // location, item and lot yield MenorId 5, MaiorId 12, and as DataInicial the earliest
            // of their three reference dates. A location with nothing pending produces no row.
            IQueryable<LogEstoqueDTO> groupboy = from logs in pendentes.GroupBy(log => new { log.IdLocal, log.IdItem, log.NumeroDoLote })
                                                 select new LogEstoqueDTO
                                                 {
                                                     IdLocal = logs.Key.IdLocal,
                                                     IdItem = logs.Key.IdItem,
                                                     NumeroDoLote = logs.Key.NumeroDoLote,
                                                     DataInicial = logs.Min(log => log.DataReferencia),
                                                     MenorId = logs.Min(log => log.Id),
                                                     MaiorId = logs.Max(log => log.Id)
                                                 };

            return groupboy.ToList();
        }
    }
}
