/*
 * Maps user profiles between PerfilEntity rows and PerfilBO objects, re-fetching the table from Db
 * on each call. New profiles are inserted and existing ones updated by Id, with the business
 * object subscribed to the entity's changes; deletion looks the row up first and fails if it is
 * absent.
 */
using DataAccess.Entity;
using Domain;
using Domain.Administracao;
using Domain.interfaces;
using System;
using System.Linq;

namespace DataAccess.Repository
{
    public class PerfilRepository : RepositoryBase, IPerfilRepository
    {
        public IQueryable<PerfilBO> QueryPerfis
        {
            get
            {
                // Only Id, Nome and TimeStamp are carried over, and the query is deferred so later
                // filters run in the database.
                return Db.GetTable<PerfilEntity>().Select(perfil => new PerfilBO
                {
                    Id = perfil.Id,
                    Nome = perfil.Nome,
                    TimeStamp = perfil.TimeStamp
                });
            }
        }

        public PerfilBO ConsultaPerfil(int idPerfil)
        {
            return QueryPerfis.Where(p => p.Id == idPerfil).FirstOrDefault();
        }

        public void SalvaPerfil(PerfilBO perfil)
        {
            // Id 0 means a new profile; the entity gets no Id from adapta, so its key comes from
            // the database.
            if (perfil.Id == 0)
            {
                var entity = new PerfilEntity();
                adapta(perfil, entity);
                entity.PropertyChanged += perfil.EntityChanged;
                Db.GetTable<PerfilEntity>().InsertOnSubmit(entity);
            }
            else
            {
                // Throws rather than inserting when a nonzero Id has no row.
                var entity = Db.GetTable<PerfilEntity>().Cast<PerfilEntity>().Where(p => p.Id == perfil.Id).FirstOrDefault();
                if (entity == null)
                    throw new Exception("PerfilEntity não encontrado!");
                adapta(perfil, entity);
                entity.PropertyChanged += perfil.EntityChanged;
            }
        }

        public void ExcluiPerfil(int idPerfil)
        {
            var perfil = Db.GetTable<PerfilEntity>().Cast<PerfilEntity>().Where(p => p.Id == idPerfil).FirstOrDefault();
            if (perfil == null)
                throw new Exception("PerfilEntity não encontrado!");
            Db.GetTable<PerfilEntity>().DeleteOnSubmit(perfil);
        }

        /// <summary>
        /// Copies only the name and timestamp; Id is never written here, so an existing row keeps
        /// its key.
        /// </summary>
        private void adapta(PerfilBO bo, PerfilEntity entity)
        {
            entity.Nome = bo.Nome;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
