/*
 * Reads all LogNotificacao rows and appends new ones through the inherited db context.
 */
namespace DataAccess.DAO
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Domain.entity;

    public class LogNotificacaoDAO : DAO<LogNotificacao>
    {
        public List<LogNotificacao> Lista()
        {
            var query = from log in db.GetTable<LogNotificacao>().Cast<LogNotificacao>() select log;
            return query.ToList();
        }

        public void IncluiLog(string descricao)
        {
            LogNotificacao log = new LogNotificacao();
            // Stamps local time from DateTime.Now. SubmitChanges runs at once, so it also sends
            // any other changes pending on the same context.
            log.DataExecucao = DateTime.Now;
            log.Descricao = descricao;
            db.GetTable<LogNotificacao>().InsertOnSubmit(log);
            db.SubmitChanges();
        }
    }
}
