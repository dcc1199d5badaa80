using System.Collections.Generic;
using System.Linq;
using Domain.entity;

namespace DataAccess.DAO
{
    public partial class GranjaDAO
    {
        /// <summary>The farms (granjas) by name, the active ones, the inactive ones or both.</summary>
        private List<Granja> selectAll(bool ativas, bool inativas)
        {
            return db.GetTable<Granja>().Where(granja => (ativas && granja.Situacao) || (inativas && !granja.Situacao))
                .OrderBy(granja => granja.Nome).ToList();
        }

        /// <summary>The farm of that id (a new one when there is none); Cast keeps LINQ to SQL off its identity-cache lookup, which can't map the key declared on BasicEntity.</summary>
        private Granja get(int idGranja)
        {
            return db.GetTable<Granja>().Cast<Granja>().FirstOrDefault(granja => granja.Id == idGranja) ?? new Granja();
        }
    }
}
