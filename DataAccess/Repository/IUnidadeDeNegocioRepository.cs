/*
 * Contract fetching a UnidadeDeNegocioBO by id and listing the unidade ids permitted to a user id.
 */
using Domain.ContabilidadeGerencial;
namespace DataAccess.Repository
{
    public interface IUnidadeDeNegocioRepository
    {
            UnidadeDeNegocioBO ConsultaUnidade(int idUnidade);
            System.Collections.Generic.List<int> ListaIdsDasUnidadesPermitidas(int idUsuario);
}
}
