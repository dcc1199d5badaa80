/*
 * Contract fetching one Domain.entity.Talhao by id; TalhaoRepository implements it.
 */
namespace DataAccess.Repository
{
    public interface ITalhaoRepository
    {
        Domain.entity.Talhao Consulta(int idTalhao);
    }
}
