/*
 * Member-less interface, implemented by the equally member-less ImportacaoDeDadosRepository class.
 */
namespace DataAccess.Repository
{
    public interface IImportacaoDeDadosRepository
    {
    }
}
