/*
 * Reads every GrauDeContaContabil row through the context from WorkingUnit.GetDb().
 */
namespace DataAccess.DAO
{
    using System.Collections.Generic;
    using System.Linq;
    using DataAccess.Context;
    using Domain.entity;

    public class GrauDeContaContabilDAO : BasicDAO<GrauDeContaContabil>
    {
        public IEnumerable<GrauDeContaContabil> GetGrausDeContasContabeis()
        {
            AppDataContext db = WorkingUnit.GetDb();
            var query = from grauDeContaContabil in db.GetTable<GrauDeContaContabil>() select grauDeContaContabil;
            // AsEnumerable keeps execution deferred: the query runs on each enumeration and needs
            // the context still usable then.
            return query.AsEnumerable();
        }
    }
}
