/*
 * Contract fetching one UnidadeDeMedidaBO by its integer id.
 */
namespace DataAccess.Repository
{
    public interface IUnidadeDeMedidaRepository
    {
        Domain.Estoques.UnidadeDeMedidaBO ConsultaUnidade(int idUnidade);
    }
}
