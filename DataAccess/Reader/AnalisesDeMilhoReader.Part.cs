/*
 * Builds the corn-analysis list query, limited to the companies the user may see and optionally by
 * period and vehicle plate. The query is returned deferred, for the caller to sort, page or
 * enumerate.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class AnalisesDeMilhoReader
    {
        /// <summary>The corn samples of the period from the companies the user may see.</summary>
        IQueryable<AnalisesDeMilhoDTO.Item> recuperaItens(FiltroDeAnalisesDeMilhoDTO filtro)
        {
            // The permitted company ids come from repositorio.Empresas and bound every result.
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            var query = Db.GetTable<AnaliseDeMilhoEntity>().Where(a => idsEmpresas.Contains(a.IdEmpresa));
            // A null Periodo is replaced by a new PeriodoDTO, so the flags below are read from a
            // non-null object.
            var periodo = filtro.Periodo ?? new PeriodoDTO();
            if (periodo.ConsiderarDataInicial) query = query.Where(a => a.DataEHora >= periodo.DataInicial.Date);
            // DataEHora holds a time, so the upper bound is the start of the next day, exclusive.
            // A final date of the 10th keeps samples up to 23:59 that day.
            if (periodo.ConsiderarDataFinal) query = query.Where(a => a.DataEHora < periodo.DataFinal.Date.AddDays(1));
            // The plate must match exactly; null or empty means no plate filter.
            if (!string.IsNullOrEmpty(filtro.PlacaDoVeiculo)) query = query.Where(a => a.PlacaDoVeiculo == filtro.PlacaDoVeiculo);
            return query.Select(a => new AnalisesDeMilhoDTO.Item
            {
                Id = a.Id, IdEmpresa = a.IdEmpresa, NumeroDaAmostra = a.NumeroDaAmostra, DataEHora = a.DataEHora, PlacaDoVeiculo = a.PlacaDoVeiculo,
                NumeroNotaFiscal = a.NumeroNotaFiscal, PercentualUmidade = a.PercentualUmidade, PercentualImpurezas = a.PercentualImpurezas,
                PercentualQuebrados = a.PercentualQuebrados, PercentualArdidosEAvariados = a.PercentualArdidosEAvariados, PercentualGraosBons = a.PercentualGraosBons
            });
        }
    }
}
