/*
 * Contract fetching one VariedadeBO by its integer id.
 */
namespace DataAccess.Repository
{
    public interface IVariedadeRepository
    {
        Domain.PlanejamentoAgricola.VariedadeBO ConsultaVariedade(int idVariedade);
    }
}
