/*
 * Builds the synthetic agricultural-operations listing for one agricultural year and harvest.
 * Lista first fetches the ids of the companies EmpresaRepository allows. It then queries the
 * operation view joined to farms, keeps only rows whose farm belongs to one of those companies,
 * and copies each row field by field into an OperacoesAgricolasSinteticasDTO item.
 */
using DataAccess.DBView;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.entity;
using System.Linq;

namespace DataAccess.Reader
{
    public class OperacoesAgricolasSinteticasReader : BasicReader
    {
        /// <summary>
        /// Returns a new DTO whose Itens is a list, possibly empty, and never null.
        /// </summary>
        public OperacoesAgricolasSinteticasDTO Lista(int idAnoAgricola, string safra)
        {
            // Fetched before the query so the id collection can be used inside it as a membership
            // filter; if it is empty, no operation matches.
            var idsEmpresas = new EmpresaRepository().ListaIdsDasEmpresasPermitidas(); 
            var operacoesAgricolasSinteticas = new OperacoesAgricolasSinteticasDTO();

            var operacoes = Db.GetTable<OperacaoAgricolaDBView>();
            // Farms are joined only to reach IdEmpresa for the company filter, and no farm column
            // is selected.
            var fazendas = Db.GetTable<Fazenda>();

            // Rows are sorted by crop, then farm, then operation name. For example, two operations
            // of the same crop on farms "A" and "B" appear with farm "A" first. The query runs
            // once, at ToList.
            operacoesAgricolasSinteticas.Itens = (from operacao in operacoes
                                                  join fazenda in fazendas on operacao.IdFazenda equals fazenda.Id
                                                  where
                                                      operacao.IdAnoAgricola == idAnoAgricola &&
                                                      operacao.Safra == safra && 
                                                      idsEmpresas.Contains(fazenda.IdEmpresa)
                                                  orderby
                                                  operacao.NomeDaCultura,
                                                  operacao.NomeDaFazenda,
                                                  operacao.NomeDaOperacao
                                                  select new OperacoesAgricolasSinteticasDTO.Item
                                                  {
                                                      AreaDePlantio = operacao.AreaDePlantio,
                                                      AreaOrdenada = operacao.AreaOrdenada,
                                                      AreaRealizada = operacao.AreaRealizada,
                                                      HorasTrabalhadas = operacao.HorasTrabalhadas,
                                                      IdAnoAgricola = operacao.IdAnoAgricola,
                                                      IdCultura = operacao.IdCultura,
                                                      IdFazenda = operacao.IdFazenda,
                                                      IdOperacaoAgricola = operacao.IdOperacaoAgricola,
                                                      NomeDaCultura = operacao.NomeDaCultura,
                                                      NomeDaFazenda = operacao.NomeDaFazenda,
                                                      NomeDaOperacao = operacao.NomeDaOperacao,
                                                      NomeDoAnoAgricola = operacao.NomeDoAnoAgricola,
                                                      Safra = operacao.Safra
                                                  }).ToList();

            // The caller gets the wrapper with Itens already filled.
            return operacoesAgricolasSinteticas;
        }
    }
}
