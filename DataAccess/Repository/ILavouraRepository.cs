/*
 * Contract fetching a LavouraBO either by its own id or by idCentroDeCustos.
 */
using Domain.PlanejamentoAgricola;
namespace DataAccess.Repository
{
    public interface ILavouraRepository
    {
            LavouraBO Consulta(int idLavoura);
        LavouraBO ConsultaLavouraPeloCentroDeCustos(int idCentroDeCustos);
}
}
