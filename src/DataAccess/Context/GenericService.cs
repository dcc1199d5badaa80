/*
 * Generic LINQ to SQL helpers that save, delete and fetch BasicEntity types through a given
 * DataContext. Each write submits the context's pending changes at once. Failures are never
 * thrown: Save sets HasErrors on the entity, and Delete returns false.
 */
using System;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using Infra.Type;
using Domain.entity;
using Domain.Pecuaria;

namespace DataAccess.Context
{
    public class GenericService<DC, T> where DC : DataContext where T : BasicEntity, new()
    {
        
        /// <summary>
        /// An Id of 0 means a new entity; any other value is treated as an existing row and
        /// updated.
        /// </summary>
        public static T Save(DC db, T entity)
        {
            if (entity.Id == 0)
                return Insert(db,entity);
            else 
               return Update(db,entity);
        }

        private static T Insert(DC db, T entity)
        {
            try
            {
                db.GetTable<T>().InsertOnSubmit(entity);
                db.SubmitChanges();
                // State and HasErrors are reset only after a successful submit.
                entity.State = State.NONE;
                entity.HasErrors = false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
                // The failed entity is taken out of the pending inserts, so a later SubmitChanges
                // on the same context does not try it again.
                if (db.GetChangeSet().Inserts.Contains(entity))
                    db.GetTable<T>().DeleteOnSubmit(entity);
                entity.HasErrors = true;
            }
            return entity;
        }

        private static T Update(DC db, T entity)
        {
            try
            {
                // An entity this context does not track is attached as modified, so all its
                // columns are written. One that is already tracked uses the changes the context
                // recorded.
                if (db.GetTable<T>().GetOriginalEntityState(entity) == null)
                    db.GetTable<T>().Attach(entity,true);
                db.SubmitChanges();
                entity.State = State.NONE;
                entity.HasErrors = false;
            }
            catch (Exception e)
            {
                entity.HasErrors = true;
            }
            return entity;
        }


        public static bool Delete(DC db, T entity)
        {
            try
            {
                if (db.GetTable<T>().GetOriginalEntityState(entity) == null)
                    db.GetTable<T>().Attach(entity);
                db.GetTable<T>().DeleteOnSubmit(entity);
                db.SubmitChanges();
                entity.State = State.NONE;
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        /// <summary>
        /// Returns a new default T, not null, when no row has the id. Count and First run as two
        /// separate queries.
        /// </summary>
        public static T GetEntityById(DC db, int id)
        {
            var registros = db.GetTable<T>();
            var list = registros.Cast<T>().Where(table => table.Id == id);

            if (list.Count() > 0)
                return list.First();
            else
                return new T();
        }

    }
}
