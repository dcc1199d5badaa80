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

        private Granja get(int idGranja)
        {
            return db.GetTable<Granja>().FirstOrDefault(granja => granja.Id == idGranja) ?? new Granja();
        }
    }
}
