/*
 * Reads Lavoura rows and passes each result through montaLavouras. Most overloads use the caller's
 * AppDataContext, and the Safra overload uses WorkingUnit.GetDb(). The idsFazendas and
 * idAnoAgricola overloads load the full ordered list through Lista(db) and filter it in memory.
 */
namespace DataAccess.DAO
{
    using System.Collections.Generic;
    using System.Linq;
    using DataAccess.Context;
    using Domain.entity;

    public partial class LavouraDAO : BasicDAO<Lavoura>
    {
        public Lavoura Consulta(AppDataContext db, int id)
        {
            var lavouras = from l in db.GetTable<Lavoura>().Cast<Lavoura>() where l.Id == id select l;
            Lavoura lavoura = montaLavouras(lavouras).FirstOrDefault();
            // A missing id yields a new Lavoura with Situacao set to true, so callers never get
            // null.
            if (lavoura == null)
            {
                lavoura = new Lavoura();
                lavoura.Situacao = true;
            }
            return lavoura;
        }

        public List<Lavoura> Lista(AppDataContext db)
        {
            var lavouras = from l in db.GetTable<Lavoura>() orderby l.Id select l;
            return montaLavouras(lavouras);
        }

        public List<Lavoura> Lista(AppDataContext db, List<int> idsFazendas)
        {
            // Lista(db) returns a loaded list, so this Contains runs in memory over every Lavoura
            // rather than in SQL.
            var lavouras = from lavoura in Lista(db) where idsFazendas.Contains(lavoura.IdFazenda) select lavoura;
            return lavouras.ToList();
        }

        public List<Lavoura> Lista(AppDataContext db, int idAnoAgricola)
        {
            var lavouras = from lavoura in Lista(db) where lavoura.IdAnoAgricola == idAnoAgricola select lavoura;
            // The in-memory result is wrapped with AsQueryable and goes through montaLavouras a
            // second time, after the pass inside Lista(db).
            return montaLavouras(lavouras.AsQueryable());
        }

        public List<Lavoura> Lista(int idAnoAgricola, string safra)
        {
            AppDataContext db = WorkingUnit.GetDb();
            // Both filters run in SQL here, and Safra must equal the given string under the
            // database's comparison.
            var lavouras = from lavoura in db.GetTable<Lavoura>() where lavoura.IdAnoAgricola == idAnoAgricola && lavoura.Safra == safra select lavoura;
            return montaLavouras(lavouras);
        }
    }
}
