/*
 * Lists the input prices of an agricultural year and saves or deletes given prices, mapping
 * between the entity table and business objects. SalvaPrecos touches only the rows whose Ids the
 * objects carry. It inserts objects with Id 0 and updates the rest through adapta. ExcluiPrecos
 * queues deletion by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.interfaces;
using d = Domain;
using g = Domain.PlanejamentoAgricola;

namespace DataAccess.Repository
{
    public class PrecoDeInsumoRepository : RepositoryBase, IPrecoDeInsumoRepository
    {
        public IQueryable<g.PrecoDeInsumoBO> QueryPrecos
        {
            get
            {
                return Db.GetTable<Entity.PrecoDeInsumoEntity>().Select(preco => new d::PlanejamentoAgricola.PrecoDeInsumoBO()
                {
                    Id = preco.Id,
                    IdAnoAgricola = preco.IdAnoAgricola,
                    IdItemDeEstoque = preco.IdItemDeEstoque,
                    PrecoUnitario = preco.PrecoUnitario,
                    Safra = preco.Safra,
                    TimeStamp = preco.TimeStamp
                });
            }
        }

        public List<g.PrecoDeInsumoBO> ListaPrecos(int idAnoAgricola)
        {
            // The year filter is composed onto the projection, so it runs inside the same query
            // when ToList executes it.
            var query = QueryPrecos.Where(preco => preco.IdAnoAgricola == idAnoAgricola);
            return query.ToList();
        }

        public void SalvaPrecos(IEnumerable<g.PrecoDeInsumoBO> precos)
        {
            var table = Db.GetTable<Entity.PrecoDeInsumoEntity>();
            // Only positive Ids are looked up, so rows of the same year that the objects do not
            // mention stay untouched.
            var idsPrecos = (from p in precos where p.Id > 0 select p.Id).Distinct().ToList();
            var entities = table.Where(p => idsPrecos.Contains(p.Id)).ToDictionary(p => p.Id);

            foreach (g.PrecoDeInsumoBO bo in precos)
            {
                if (bo.Id == 0)
                {
                    var entity = new Entity.PrecoDeInsumoEntity();
                    this.adapta(bo, entity);
                    // Wiring the handler after adapta means only changes the entity reports later
                    // reach the object, not the copy just made.
                    entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(bo.EntityChanged);
                    table.InsertOnSubmit(entity);
                }
                else
                {
                    Entity.PrecoDeInsumoEntity entity;
                    // A non-zero Id with no loaded row throws, such as a negative Id or a second
                    // object repeating an Id already removed below. Objects handled before it stay
                    // queued on the context.
                    entities.TryGetValue(bo.Id, out entity);

                    if (entity == null)
                        throw new Exception($"Preço {bo.Id} não encontrado!");

                    this.adapta(bo, entity);
                    entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(bo.EntityChanged);

                    entities.Remove(bo.Id);
                }
            }

            table.DeleteAllOnSubmit(entities.Values);
        }

        public void ExcluiPrecos(IEnumerable<g.PrecoDeInsumoBO> precos)
        {
            var table = Db.GetTable<Entity.PrecoDeInsumoEntity>();
            var idsPrecos = (from p in precos select p.Id).Distinct().ToList();
            // Deferred query of the rows whose Id is in the list. Ids with no row are skipped
            // without error.
            var entities = from p in table where idsPrecos.Contains(p.Id) select p;
            table.DeleteAllOnSubmit(entities);
        }

        private void adapta(g::PrecoDeInsumoBO bo, Entity.PrecoDeInsumoEntity entity)
        {
            entity.IdAnoAgricola = bo.IdAnoAgricola;
            entity.IdItemDeEstoque = bo.IdItemDeEstoque;
            entity.PrecoUnitario = bo.PrecoUnitario;
            entity.Safra = bo.Safra;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
