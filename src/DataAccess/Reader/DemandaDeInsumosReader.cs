/*
 * Builds an input-demand report for one agricultural year and harvest. It picks that year's
 * highest-Id budget version, keeps the demand view rows for that version, harvest, companies and
 * crops, and sums area, quantity and total cost per company, farm, crop and stock item.
 */
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class DemandaDeInsumosReader : BasicReader
    {
        public List<DemandaDeInsumoDTO> MontaRelatorio(int idAnoAgricola, string safra, IEnumerable<int> idsEmpresas, IEnumerable<int> idsCulturas)
        {
            // Sorting by descending Id puts the highest Id first, so Ids 3, 7 and 5 select version
            // 7.
            var versoes = Db.GetTable<VersaoDeOrcamentoAgricolaEntity>().Where(v => v.IdAnoAgricola == idAnoAgricola).OrderByDescending(v => v.Id).ToList();
            // A year with no budget version returns an empty list instead of failing on First.
            if (!versoes.Any())
                return new List<DemandaDeInsumoDTO>();

            var idVersao = versoes.First().Id;

            // The join with Empresas drops demand rows whose company has no matching Empresas row.
            var demandas = from demanda in Db.GetTable<DemandaDeInsumoDBView>()
                           join empresa in Db.Empresas on demanda.IdEmpresa equals empresa.Id
                           where
                               demanda.IdVersaoDeOrcamento == idVersao
                               && demanda.IdAnoAgricola == idAnoAgricola
                               && demanda.Safra == safra
                               && idsCulturas.Contains(demanda.IdCultura)
                               && idsEmpresas.Contains(demanda.IdEmpresa)
                           select demanda;

            // Rows sharing all four key values collapse into one DTO holding their summed figures.
            var demandasDTO = from demanda in demandas
                              group demanda by new
                              {
                                  demanda.IdEmpresa,
                                  demanda.IdFazenda,
                                  demanda.IdCultura,
                                  demanda.IdItemDeEstoque
                              } into grupo
                              select new DemandaDeInsumoDTO
                              {
                                  IdEmpresa = grupo.Key.IdEmpresa,
                                  IdFazenda = grupo.Key.IdFazenda,
                                  IdCultura = grupo.Key.IdCultura,
                                  IdItemDeEstoque = grupo.Key.IdItemDeEstoque,
                                  Area = grupo.Sum(p => p.Area),
                                  Quantidade = grupo.Sum(p => p.Quantidade),
                                  CustoTotal = grupo.Sum(p => p.CustoTotal)
                              };

            // The query runs only here, when ToList enumerates it.
            return demandasDTO.ToList();
        }
    }
}
