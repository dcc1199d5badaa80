/*
 * Returns every Especialidade value from the EspecialidadeDBView table, ordered by that value, as
 * a list; duplicates are kept.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.DBView;

namespace DataAccess.Reader
{
    public class EspecialidadeReader
    {
        public List<string> Lista()
        {
            var db = WorkingUnit.GetDb();

            var consulta = (from especialidade in db.GetTable<EspecialidadeDBView>() orderby especialidade.Especialidade select especialidade.Especialidade);

            return consulta.ToList();
        }
    }
}
