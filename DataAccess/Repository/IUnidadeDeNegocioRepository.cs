using Domain.ContabilidadeGerencial;
namespace DataAccess.Repository
{
    public interface IUnidadeDeNegocioRepository
    {
            UnidadeDeNegocioBO ConsultaUnidade(int idUnidade);
}
}
