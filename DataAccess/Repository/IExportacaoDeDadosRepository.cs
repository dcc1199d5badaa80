/*
 * A contract with no members, implemented empty by ExportacaoDeDadosRepository.
 */
namespace DataAccess.Repository
{
    public interface IExportacaoDeDadosRepository
    {
    }
}
