/*
 * Generic LINQ to SQL data access for entities derived from BasicEntity, keyed by an integer Id
 * where 0 means not yet stored. Each static entry point builds a fresh DAO whose context comes
 * from WorkingUnit.GetDb. It then calls a private worker that queues inserts, updates or deletes
 * and commits them with SubmitChanges. Before updating or deleting, the workers check whether the
 * context already tracks the entity and attach it only if not, since LINQ to SQL rejects attaching
 * an entity it already tracks.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using Infra.Type;
using DataAccess.Context;
using Domain.entity;

namespace DataAccess.DAO
{
    public class DAO<T> where T : BasicEntity, new()
    {
        protected AppDataContext db;


        public DAO()
        {
            db = WorkingUnit.GetDb();
        }

        public static T Save(T entity)
        {
            var dao = new DAO<T>();
            return entity.Id == 0 ? dao.insert(entity) : dao.update(entity);
        }

        public static List<T> Save(List<T> entities)
        {
            return new DAO<T>().save(entities);
        }

        public static void Delete(T entity)
        {
            if (entity.Id == 0)
                return;

            var dao = new DAO<T>();
            dao.delete(entity);
        }

        public static void Delete(List<T> entities)
        {
            new DAO<T>().delete(entities);
        }

        public static T Get(int id)
        {
            var dao = new DAO<T>();
            return dao.get(id);
        }

        public static List<T> GetAll()
        {
            var dao = new DAO<T>();
            return dao.getAll();
        }

        public static bool IsAttached(T entity)
        {
            AppDataContext db = WorkingUnit.GetDb();
            // Checks tracking in the context returned by WorkingUnit.GetDb; a non-null original
            // state means that context is tracking the entity.
            return db.GetTable<T>().GetOriginalEntityState(entity) != null;
        }

        private T insert(T entity)
        {
            db.GetTable<T>().InsertOnSubmit(entity);
            db.SubmitChanges();
            entity.State = State.INSERTED;
            return entity;
        }

        private T update(T entity)
        {
            if (!isAttached(entity))
                db.GetTable<T>().Attach(entity, true);

            db.SubmitChanges();
            entity.State = State.INSERTED;
            return entity;
        }

        private void delete(T entity)
        {
            if (!isAttached(entity))
                db.GetTable<T>().Attach(entity);

            db.GetTable<T>().DeleteOnSubmit(entity);
            db.SubmitChanges();
        }

        private void delete(List<T> entities)
        {
            foreach (T entity in entities)
            {
                if (!isAttached(entity))
                    db.GetTable<T>().Attach(entity);

                db.GetTable<T>().DeleteOnSubmit(entity);
            }

            // All queued deletes are committed in one SubmitChanges call after the loop.
            db.SubmitChanges();
        }

        private List<T> save(List<T> entities)
        {
            foreach (T entity in entities)
            {
                if (entity.Id == 0)
                {
                    db.GetTable<T>().InsertOnSubmit(entity);
                }
                else
                {
                    if (!isAttached(entity))
                        db.GetTable<T>().Attach(entity, true);
                }
            }

            // Inserts and updates for the whole list go out in a single SubmitChanges.
            db.SubmitChanges();
            return entities;
        }

        private T get(int id)
        {
            var table = db.GetTable<T>();
            var entity = table.Cast<T>().Where(tab => tab.Id == id);
            if (entity.Any())
                return entity.First();
            // A missing id yields a new, empty T instead of null, so callers cannot detect absence
            // with a null test.
            return new T();
        }

        private List<T> getAll()
        {
            var table = db.GetTable<T>();
            var list = from tab in table
                select tab;
            return list.ToList();
        }

        private bool isAttached(T entity)
        {
            return db.GetTable<T>().GetOriginalEntityState(entity) != null;
        }

        protected void attach(T entity)
        {
            if (isAttached(entity))
                return;
            db.GetTable<T>().Attach(entity, true);
        }

        protected void copy(byte[] source, byte[] destination)
        {
            if (source == null || destination == null)
                return;
            // Copies source.Length bytes from the start of source into destination, which must be
            // at least that long or BlockCopy throws; a null on either side skips the copy.
            Buffer.BlockCopy(source, 0, destination, 0, source.Length);
        }
    }
}
