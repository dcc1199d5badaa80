/*
 * Builds a consolidated input demand report for one agricultural year and season. Only the latest
 * budget version is used. Its demands are filtered to the given companies and cultures, then
 * grouped by stock item with area, quantity and total cost summed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infra;
using DataTransfer.DTO;
using DataAccess.Context;
using Constants;
using DataAccess.DAO;
using DataAccess.Entity;
using Domain.entity;
using DataAccess.DBView;

namespace DataAccess.Reader
{
    public class DemandaConsolidadaDeInsumosReader : BasicReader
    {
        public List<DemandaConsolidadaDeInsumoDTO> MontaRelatorio(int idAnoAgricola, string safra, IEnumerable<int> idsEmpresas, IEnumerable<int> idsCulturas)
        {
            // Versions are ordered by descending Id, so First picks the newest. A year with no
            // version returns an empty list.
            var versoes = Db.GetTable<VersaoDeOrcamentoAgricolaEntity>().Where(v => v.IdAnoAgricola == idAnoAgricola).OrderByDescending(v => v.Id).ToList();

            if (!versoes.Any())
                return new List<DemandaConsolidadaDeInsumoDTO>();

            var idVersao = versoes.First().Id;
            // The inner join with companies drops demands whose company is missing. The query runs
            // only when ToList is called.
            var demandas = Db.GetTable<DemandaDeInsumoDBView>().Join(Db.Empresas, demanda => demanda.IdEmpresa, empresa => empresa.Id, (demanda, empresa) => new { demanda, empresa }).Where(h => h.demanda.IdVersaoDeOrcamento == idVersao && h.demanda.IdAnoAgricola == idAnoAgricola && h.demanda.Safra == safra && idsCulturas.Contains(h.demanda.IdCultura) && idsEmpresas.Contains(h.demanda.IdEmpresa)).GroupBy(h => h.demanda.IdItemDeEstoque, h => h.demanda).Select(grupo => new DemandaConsolidadaDeInsumoDTO { IdItemDeEstoque = grupo.Key, Area = grupo.Sum(p => p.Area), Quantidade = grupo.Sum(p => p.Quantidade), CustoTotal = grupo.Sum(p => p.CustoTotal) });
            return demandas.ToList();
        }
    }
}
