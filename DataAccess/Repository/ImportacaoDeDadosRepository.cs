/*
 * Class implementing IImportacaoDeDadosRepository; neither declares any member here.
 */
namespace DataAccess.Repository
{
    public class ImportacaoDeDadosRepository : IImportacaoDeDadosRepository
    {
    }
}
