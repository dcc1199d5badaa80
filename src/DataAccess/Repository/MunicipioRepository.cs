/*
 * Reads, saves and deletes municipality records through a LINQ to SQL data context, projecting
 * each table row into a MunicipioBO. Most reads go through a cache that is built on first use from
 * the full projected list, while ConsultaMunicipioSemUsarCache queries the table directly. Saves
 * and deletes only queue changes on the context, and nothing here calls SubmitChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Domain.Financeiro;
using Domain.interfaces;
using System.Data.Linq;
using System.Linq.Expressions;
using Domain;
using Domain.entity;
using DataAccess.Entity;
using DataAccess.Cache;

namespace DataAccess.Repository
{
    public class MunicipioRepository : RepositoryBase, IMunicipioRepository
    {
        /// <summary>
        /// Deferred query: each access builds a new projection, and it runs only when enumerated.
        /// </summary>
        private IQueryable<MunicipioBO> QueryMunicipios {
            get {
                IQueryable<MunicipioBO> query = from municipio in Db.GetTable<MunicipioEntity>()
                                                select new MunicipioBO
                                                {
                                                    CodigoIBGE = municipio.CodigoIBGE,
                                                    CodigoTom = municipio.CodigoTom,
                                                    Id = municipio.Id,
                                                    IdEstado = municipio.IdEstado,
                                                    Nome = municipio.Nome,
                                                    TimeStamp = municipio.TimeStamp,
                                                };
                return query;
            }
        }

        /// <summary>
        /// The cache is held per database name. The first access loads every row, later calls reuse
        /// that list, and nothing in this class refreshes it after saves or deletes.
        /// </summary>
        private MunicipioCache cache {
            get {
                CacheContext context = CacheProvider.RecuperaCache(Db.Connection.Database);
                return context.Municipios ?? (context.Municipios = new MunicipioCache(QueryMunicipios.ToList()));
            }
        }

        public List<MunicipioBO> ListaMunicipios() {
            return cache.Municipios.ToList();
        }

        public MunicipioBO ConsultaMunicipio(int idMunicipio) {
            // An unknown id yields null rather than an exception.
            return cache.MunicipiosPorId.ContainsKey(idMunicipio) ? cache.MunicipiosPorId[idMunicipio] : null;
        }

        public MunicipioBO ConsultaMunicipioPeloCodigoIbge(string codigoIbge) {
            // This is a linear scan that returns the first match, or null if no code matches.
            return cache.Municipios.FirstOrDefault(m => m.CodigoIBGE == codigoIbge);
        }

        /// <summary>
        /// Hits the database, so it sees rows changed after the cache was built.
        /// </summary>
        public MunicipioBO ConsultaMunicipioSemUsarCache (int idMunicipio) {
            MunicipioBO municipio = QueryMunicipios.FirstOrDefault(m => m.Id == idMunicipio);

            return municipio;
        }

        public void SalvaMunicipio(MunicipioBO municipio) {
            // Id 0 marks a record not yet stored, so an insert is queued instead of loading an
            // existing row.
            if (municipio.Id == 0) {
                var entity = new MunicipioEntity();
                Setar(entity);
                // Subscribed after Setar, so the BO is not notified of the values just copied from
                // it, only of later changes to the entity.
                entity.PropertyChanged += municipio.EntityChanged;
                Db.GetTable<MunicipioEntity>().InsertOnSubmit(entity);
            }
            else {
                var entity = Db.GetTable<MunicipioEntity>().Cast<MunicipioEntity>().Where(m => m.Id == municipio.Id).FirstOrDefault();
                // A missing row throws instead of silently inserting.
                if(entity == null)
                    throw new Exception(String.Format("Município {0} não encontrado!", municipio.Id));

                Setar(entity);
                entity.PropertyChanged += municipio.EntityChanged;
            }

            void Setar(MunicipioEntity entity) {
                entity.Nome = municipio.Nome;
                entity.CodigoIBGE = municipio.CodigoIBGE;
                entity.CodigoTom = municipio.CodigoTom;
                entity.IdEstado = municipio.IdEstado;
                
                Copia(municipio.TimeStamp, entity.TimeStamp);
            }
        }

        public void ExcluiMunicipio(int idMunicipio) {
            var entity = Db.GetTable<MunicipioEntity>().Cast<MunicipioEntity>().Where(m => m.Id == idMunicipio).FirstOrDefault();
            if (entity == null)
                throw new Exception(String.Format("Município {0} não encontrado!", idMunicipio));

            // Only marks the row for deletion; the cached list still holds it.
            Db.GetTable<MunicipioEntity>().DeleteOnSubmit(entity);
        }
    }
}
