/*
 * Reads crop varieties from a LINQ to SQL table and projects each one into a VariedadeBO. Only
 * lookup by id is offered.
 */
using Domain.interfaces;
using System.Linq;
using Domain.PlanejamentoAgricola;
using DataAccess.Entity;

namespace DataAccess.Repository
{
    public class VariedadeRepository: RepositoryBase, IVariedadeRepository
    {
        /// <summary>
        /// The projection is deferred, so the Id filter applied later runs in the database.
        /// </summary>
        IQueryable<VariedadeBO> QueryVariedadesBO
        {
            get
            {
                var query = from variedade in Db.GetTable<VariedadeEntity>()
                            select new VariedadeBO
                            {
                                Ativo = variedade.Ativo,
                                Ciclo = variedade.Ciclo,
                                Id = variedade.Id,
                                IdCultura = variedade.IdCultura,
                                Nome = variedade.Nome,
                                TimeStamp = variedade.TimeStamp
                            };
                return query;
            }
        }

        /// <summary>
        /// Returns null when no variety has the given id.
        /// </summary>
        public VariedadeBO ConsultaVariedade(int idVariedade)
        {
            return QueryVariedadesBO.Where(v => v.Id == idVariedade).FirstOrDefault();
        }
    }
}
