/*
 * Contract to fetch a VersaoDeOrcamentoAgricolaBO by ano agrícola id and safra string, and to save
 * one.
 */
using Domain.PlanejamentoAgricola;

namespace DataAccess.Repository
{
    public interface IVersaoDeOrcamentoAgricolaRepository
    {
        VersaoDeOrcamentoAgricolaBO ConsultaVersao(int idAnoAgricola, string safra);

        void SalvaVersao(VersaoDeOrcamentoAgricolaBO versao);
    }
}
