/*
 * Static create, read, update and delete helpers over LINQ to SQL tables for any BasicEntity type.
 * Most operations come in pairs: one uses the context from WorkingUnit.GetDb(), and the other
 * takes a DataContext from the caller so several calls can share one context. Save picks Insert or
 * Update from the Id, and those two report failure through HasErrors instead of throwing. Each
 * write calls SubmitChanges at once, which also sends any other changes pending on that context.
 */
namespace DataAccess.DAO
{
    using System;
    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Data.SqlClient;
    using System.Linq;
    using Context;
    using Domain.entity;
    using Infra.Type;

    public class GenericDAO<T> where T : BasicEntity, new()
    {
        /// <summary>
        /// An Id of 0 marks an entity never stored: Id 0 goes to Insert, and Id 42 goes to Update
        /// of the existing row.
        /// </summary>
        public static T Save(T entity)
        {
            if (entity.Id == 0)
                return Insert(entity);
            else
                return Update(entity);
        }

        public static T Save(DataContext db, T entity)
        {
            if (entity.Id == 0)
                return Insert(db, entity);
            else
                return Update(db, entity);
        }

        public static bool Delete(T entity)
        {
            AppDataContext db = WorkingUnit.GetDb();
            try
            {
                // Attach is skipped for an entity the context already tracks, because attaching a
                // tracked entity throws in LINQ to SQL.
                if (!IsAttached(entity))
                    db.GetTable<T>().Attach(entity);
                db.GetTable<T>().DeleteOnSubmit(entity);
                db.SubmitChanges();
                entity.State = State.ADDED;
                return true;
            }
            catch (Exception)
            {
                // Every exception becomes false, so the caller gets no reason for the failure.
                return false;
            }
        }

        public static bool Delete(DataContext db, T entity)
        {
            try
            {
                // Attach errors, such as the entity already being tracked by this context, are
                // ignored so the delete still goes ahead.
                try { db.GetTable<T>().Attach(entity); } catch (Exception) { }
                db.GetTable<T>().DeleteOnSubmit(entity);
                db.SubmitChanges();
                entity.State = State.ADDED;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Only SqlException is caught and handed back through exception; any other exception type
        /// reaches the caller.
        /// </summary>
        public static bool Delete(T entity, out SqlException exception)
        {
            exception = null;
            AppDataContext db = WorkingUnit.GetDb();
            try
            {
                if (!IsAttached(entity))
                    db.GetTable<T>().Attach(entity);
                db.GetTable<T>().DeleteOnSubmit(entity);
                db.SubmitChanges();
                entity.State = State.ADDED;
                return true;
            }
            catch (SqlException e)
            {
                exception = e;
                return false;
            }
        }

        public static bool Delete(T entity, out string exceptionMessage)
        {
            exceptionMessage = string.Empty;
            AppDataContext db = WorkingUnit.GetDb();
            try
            {
                if (!IsAttached(entity))
                    db.GetTable<T>().Attach(entity);
                db.GetTable<T>().DeleteOnSubmit(entity);
                db.SubmitChanges();
                entity.State = State.ADDED;
                return true;
            }
            catch (SqlException e)
            {
                // SQL Server error 547 is a constraint conflict, raised when other rows still
                // reference this one. Only that case fills exceptionMessage, with a fixed
                // Portuguese text saying the record has history in the system. Other SQL errors
                // return false with an empty message.
                if (e.Number == 547)
                    exceptionMessage = "Esta operação não pode ser excluída porque possui histórico no sistema.";
                return false;
            }
        }

        public static T Get(int id)
        {
            AppDataContext db = WorkingUnit.GetDb();
            var table = db.GetTable<T>();
            var query = from entity in table.Cast<T>() where entity.Id == id select entity;
            // Any and First each run a query. A missing id yields a new T rather than null, so a
            // null check never detects a miss.
            if (query.Any())
                return query.First();
            else
                return new T();
        }

        public static T Get(DataContext db, int id)
        {
            Table<T> table = db.GetTable<T>();
            IQueryable<T> query = from entity in table.Cast<T>() where entity.Id == id select entity;
            if (query.Any())
                return query.First();
            else
                return new T();
        }

        public static List<T> GetAll()
        {
            AppDataContext db = WorkingUnit.GetDb();
            Table<T> table = db.GetTable<T>();
            IQueryable<T> query = from t in table select t;
            return query.ToList();
        }

        public static int MaxId()
        {
            AppDataContext db = WorkingUnit.GetDb();
            Table<T> table = db.GetTable<T>();
            // Max runs in SQL. On an empty table it yields NULL, which cannot be read into an int,
            // so the call throws instead of returning 0.
            var query = table.Max(c => c.Id);
            return query;
        }

        public static bool IsAttached(T entity)
        {
            AppDataContext db = WorkingUnit.GetDb();
            // An entity counts as attached only if this context holds an original state for it, so
            // an entity tracked by another context counts as not attached.
            return db.GetTable<T>().GetOriginalEntityState(entity) != null;
        }

        private static T Insert(T entity)
        {
            AppDataContext db = WorkingUnit.GetDb();
            try
            {
                db.GetTable<T>().InsertOnSubmit(entity);
                db.SubmitChanges();
                entity.State = State.ADDED;
                entity.HasErrors = false;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.StackTrace);
                // A failed insert stays queued in the change set. DeleteOnSubmit on a pending
                // insert cancels it, so the next SubmitChanges on this context does not retry the
                // bad row. The error goes only to the console.
                if (db.GetChangeSet().Inserts.Contains(entity))
                    db.GetTable<T>().DeleteOnSubmit(entity);
                entity.HasErrors = true;
            }
            return entity;
        }

        private static T Insert(DataContext db, T entity)
        {
            try
            {
                db.GetTable<T>().InsertOnSubmit(entity);
                db.SubmitChanges();
                entity.State = State.ADDED;
                entity.HasErrors = false;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.StackTrace);
                if (db.GetChangeSet().Inserts.Contains(entity))
                    db.GetTable<T>().DeleteOnSubmit(entity);
                entity.HasErrors = true;
            }
            return entity;
        }

        private static T Update(T entity)
        {
            AppDataContext db = WorkingUnit.GetDb();
            try
            {
                if (!IsAttached(entity))
                    db.GetTable<T>().Attach(entity, true);
                db.SubmitChanges();
                entity.State = State.ADDED;
                entity.HasErrors = false;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message + Environment.NewLine + e.StackTrace);
                entity.HasErrors = true;
            }
            return entity;
        }

        private static T Update(DataContext db, T entity)
        {
            try
            {
                try
                {
                    // The attach error is swallowed, which covers an entity the caller's context
                    // already tracks; SubmitChanges then writes whatever changes that context
                    // holds.
                    db.GetTable<T>().Attach(entity, true);
                }
                catch
                {
                }
                db.SubmitChanges();
                entity.State = State.ADDED;
                entity.HasErrors = false;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message + Environment.NewLine + e.StackTrace);
                entity.HasErrors = true;
            }
            return entity;
        }
    }
}
