/*
 * Declares an empty class implementing IExportacaoDeDadosRepository, which also has no members.
 */
namespace DataAccess.Repository
{
    public class ExportacaoDeDadosRepository : IExportacaoDeDadosRepository
    {
    }
}
