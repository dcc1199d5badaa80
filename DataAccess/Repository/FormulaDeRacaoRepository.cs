/*
 * Declares FormulaDeRacaoRepository, an empty class implementing IFormulaDeRacaoRepository.
 */
namespace DataAccess.Repository
{
    public class FormulaDeRacaoRepository : IFormulaDeRacaoRepository
    {
    }
}
