/*
 * A contract with no members, implemented empty by ContratoDeServicoAgricolaRepository.
 */
namespace DataAccess.Repository
{
    public interface IContratoDeServicoAgricolaRepository
    {
    }
}
