/*
 * Generic LINQ to SQL persistence for any BasicEntity type, run on the caller's DataContext. Each
 * static method creates a throwaway instance and forwards to a private worker. An Id of 0 selects
 * insert and any other Id selects update. Entities the context is not yet tracking are attached
 * first, checked through isAttached, so objects loaded elsewhere can still be updated or deleted.
 */
using DataAccess.Context;
using Domain.entity;
using Infra.Type;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;

namespace DataAccess.DAO
{
    public class BasicDAO<T> where T : BasicEntity, new()
    {
        public static T Save(DataContext db, T entity)
        {
            BasicDAO<T> dao = new BasicDAO<T>();
            // An Id of 0 marks an entity never stored, so an entity with Id 0 is inserted and one
            // with Id 7 is updated in place.
            if (entity.Id == 0) return dao.insert(db, entity);
            else return dao.update(db, entity);
        }
        public static List<T> Save(DataContext db, List<T> entities)
        {
            BasicDAO<T> dao = new BasicDAO<T>();
            return dao.save(db, entities);
        }

        public static void Delete(DataContext db, T entity)
        {
            BasicDAO<T> dao = new BasicDAO<T>();
            dao.delete(db, entity);
        }

        public static void Delete(DataContext db, List<T> entities)
        {
            BasicDAO<T> dao = new BasicDAO<T>();
            dao.delete(db, entities);
        }

        public static T Get(DataContext db, int id)
        {
            BasicDAO<T> dao = new BasicDAO<T>();
            return dao.get(db, id);
        }

        public static List<T> GetAll(DataContext db)
        {
            BasicDAO<T> dao = new BasicDAO<T>();
            return dao.getAll(db);
        }

        private T insert(DataContext db, T entity)
        {
            Table<T> table = db.GetTable<T>();
            table.InsertOnSubmit(entity);
            db.SubmitChanges();
            entity.State = State.Unchanged;
            return entity;
        }

        private T update(DataContext db, T entity)
        {
            // Attach(entity, true) registers a detached object as modified so SubmitChanges writes
            // it; an object this context already tracks is skipped because LINQ to SQL refuses to
            // attach it twice.
            if (!this.isAttached(db, entity))
                db.GetTable<T>().Attach(entity, true);

            db.SubmitChanges();
            entity.State = State.Unchanged;
            return entity;
        }

        private void delete(DataContext db, T entity)
        {
            if (!this.isAttached(db, entity))
                db.GetTable<T>().Attach(entity);

            db.GetTable<T>().DeleteOnSubmit(entity);
            db.SubmitChanges();
        }

        private void delete(DataContext db, List<T> entities)
        {
            foreach(T entity in entities)
            {
                if (!this.isAttached(db, entity))
                    db.GetTable<T>().Attach(entity);

                db.GetTable<T>().DeleteOnSubmit(entity);
            }
            // All deletions go out in one SubmitChanges call, which LINQ to SQL runs as a single
            // transaction by default.
            db.SubmitChanges();
        }

        /// <summary>
        /// Inserts and updates are chosen per entity by Id and sent in one submit; unlike the
        /// single-entity Save, State is not reset here, and an empty list submits nothing and comes
        /// back empty.
        /// </summary>
        private List<T> save(DataContext db, List<T> entities)
        {
            foreach(T entity in entities)
            {
                if (entity.Id == 0)
                    db.GetTable<T>().InsertOnSubmit(entity);
                else
                {
                    if (!this.isAttached(db, entity))
                        db.GetTable<T>().Attach(entity, true);
                }

            }
            db.SubmitChanges();
            return entities;

        }

        private T get(DataContext db, int id)
        {
            Table<T> table = db.GetTable<T>();

            IQueryable<T> query = table.Cast<T>().Where(entity => entity.Id == id);

            // No match returns a fresh new T() with Id 0 instead of null, so passing that result
            // to Save would insert it.
            if (query.Any()) return query.First();
            else
                return new T();
        }

        private List<T> getAll(DataContext db)
        {
            Table<T> table = db.GetTable<T>();
            return (from t in table select t).ToList();
        }

        private bool isAttached(DataContext db, T entity)
        {
            return db.GetTable<T>().GetOriginalEntityState(entity) != null;
        }
    }
}
