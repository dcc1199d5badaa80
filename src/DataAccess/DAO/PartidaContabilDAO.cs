/*
 * Reads accounting entries (partidas) by a set of launch ids, by the origin and nature of their
 * launch, or by id. Each query is passed to join, whose list result is returned as it is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.entity;
using DataAccess.Entity;
using DataAccess.Context;
using System.Data.Linq;

namespace DataAccess.DAO
{
    public partial class PartidaContabilDAO : GenericDAO<PartidaContabil>
    {
        public List<PartidaContabil> Lista(List<Int32> idsLancamentos)
        {
            var db = WorkingUnit.GetDb();

            // Contains on idsLancamentos becomes a list test in the query, so an empty list
            // returns no entries.
            var query = from partida in db.GetTable<PartidaContabil>().Where(partida => idsLancamentos.Contains(partida.IdLancamento))
                            select partida;
                            
            return join(query);
        }

        /// <summary>
        /// This overload takes the context as an argument instead of calling WorkingUnit.GetDb().
        /// It joins launches to their entries, filtering on the launch's origin and the entry's
        /// natureza.
        /// </summary>
        public List<PartidaContabil> Lista(AppDataContext db, string origem, Int32 idOrigem, string natureza)
        {
            var query = from lancamento in db.LancamentosContabeis
                        join partida in db.GetTable<PartidaContabil>() on lancamento.Id equals partida.IdLancamento
                        where lancamento.Origem == origem && lancamento.IdOrigem == idOrigem && partida.Natureza == natureza
                        select partida;

            return join(query);
        }

        public PartidaContabil Consulta(Int32 idPartida)
        {
            var db = WorkingUnit.GetDb();

            // FirstOrDefault yields null when no entry has the given id.
            var query = from partida in db.GetTable<PartidaContabil>().Cast<PartidaContabil>().Where(partida => partida.Id == idPartida)
                        select partida;

            return join(query).FirstOrDefault();
        }
    }
}
