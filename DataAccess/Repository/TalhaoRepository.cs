/*
 * Implements ITalhaoRepository by returning the first Talhao with the given id, or null when none
 * matches.
 */
using System.Linq;

namespace DataAccess.Repository
{
    public class TalhaoRepository : RepositoryBase, ITalhaoRepository
    {
        public Domain.entity.Talhao Consulta(int idTalhao) => Db.GetTable<Domain.entity.Talhao>().Cast<Domain.entity.Talhao>().FirstOrDefault(t => t.Id == idTalhao);
    }
}
