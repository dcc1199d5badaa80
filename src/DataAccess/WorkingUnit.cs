/*
 * Holds one AppDataContext per thread in a [ThreadStatic] field, and every static method works on
 * that thread's context through a throwaway instance. Init ties the context to a session's
 * database and user, opens the connection and starts a read-uncommitted transaction.
 * InitWithoutSession only creates the context. FinalizeWork closes the connection and logs units
 * that ran 8 seconds or longer, so all calls for one unit must run on the thread that initialized
 * it.
 */
#region using

using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;

#endregion

namespace DataAccess.Context
{
    public class WorkingUnit
    {
        /// <summary>
        /// Each thread has its own copy, and on a thread never initialized it is null.
        /// </summary>
        [ThreadStatic] private static AppDataContext db;

        public static string DatabaseName
        {
            get
            {
                try
                {
                    // Returns null on a thread with no context, because the NullReferenceException
                    // is caught.
                    return new WorkingUnit().getDb().Connection.Database;
                }
                catch
                {
                    return null;
                }
            }
        }

        public static void InitWithoutSession(string nomeDoBancoDeDados)
        {
            new WorkingUnit().initWithoutSession(nomeDoBancoDeDados);
        }

        public static void Init(string sessionId)
        {
            new WorkingUnit().init(sessionId);
        }

        public static void FinalizeWork()
        {
            new WorkingUnit().finalizeWork();
        }

        public static void StartTransaction()
        {
            new WorkingUnit().startTransaction();
        }

        public static void CommitTransaction()
        {
            new WorkingUnit().commitTransaction();
        }

        public static void RollbackTransaction()
        {
            new WorkingUnit().rollbackTransaction();
        }

        public static AppDataContext GetDb()
        {
            return new WorkingUnit().getDb();
        }

        private void initWithoutSession(string nomeDoBancoDeDados)
        {
            db = AppDataContext.CriaDataContext(nomeDoBancoDeDados.Trim().ToUpper());
            db.InicioDaConexao = DateTime.Now;
        }

        private void init(string sessionId)
        {
            // An unknown id returns null, which makes the next line throw. The session's expiry is
            // not checked here.
            var userSession = SessionController.GetSession(sessionId);
            db = AppDataContext.CriaDataContext(userSession.NomeDoBancoDeDados);
            // Commands get 120 seconds instead of the default.
            db.CommandTimeout = 120;
            db.IdUsuario = userSession.Usuario.Id;
            db.InicioDaConexao = DateTime.Now;
            db.Connection.Open();
            // ReadUncommitted lets reads in this unit see uncommitted changes from other
            // transactions.
            db.Transaction = db.Connection.BeginTransaction(IsolationLevel.ReadUncommitted);
        }

        private void finalizeWork()
        {
            // Returns without doing anything when the thread has no context or connection. The
            // context itself stays in the field.
            if (db == null) return;
            var conn = db.Connection;
            if (conn == null) return;
            // Measured before closing, while db.Connection.Database can still be read for the log.
            afereDuracaoDaConexao();
            conn.Close();
        }

        private void startTransaction()
        {
            // After Init the connection is already open, so the existing read-uncommitted
            // transaction is kept. Otherwise a transaction with the default isolation level is
            // started.
            if (db.Connection.State == ConnectionState.Open) return;
            db.Connection.Open();
            db.Transaction = db.Connection.BeginTransaction();
        }

        private void commitTransaction()
        {
            // Throws if no transaction was started on this thread.
            getDb().Transaction.Commit();
        }

        private void rollbackTransaction()
        {
            try
            {
                // Any rollback failure is ignored, and a missing context or transaction is skipped
                // by the null-conditional operators.
                getDb()?.Transaction?.Rollback();
            }
            catch
            {
            }
        }

        private AppDataContext getDb()
        {
            return db;
        }

        /// <summary>
        /// Frame 0 is this method, frame 1 is finalizeWork, frame 2 is FinalizeWork and frame 3 is
        /// FinalizeWork's caller. The alert therefore names the code that ended the unit. The file
        /// name is only available when debug symbols are present. Any error while logging is
        /// ignored.
        /// </summary>
        internal static void afereDuracaoDaConexao()
        {
            try
            {
                // A unit lasting 8000 ms or more is logged, for example 12,345 ms; one of 7,999 ms
                // is not.
                const double maximoSemAlerta = 8000d;
                var ms = (DateTime.Now - db.InicioDaConexao).TotalMilliseconds;
                if (ms < maximoSemAlerta) return;
                var databaseName = db.Connection.Database;
                var userId = db.IdUsuario;
                var methodName = new StackFrame(3, true).GetMethod().Name;
                var filename = new StackFrame(3, true).GetFileName();
                LoggerWriter.Write($"[TIME ALERT] {ms:#,##0} ms on database {databaseName}, user {userId}, method {methodName}, file {@filename}");
            }
            catch
            {
            }
        }
    }
}
