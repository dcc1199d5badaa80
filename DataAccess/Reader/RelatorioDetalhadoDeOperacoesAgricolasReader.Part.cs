/*
 * Reads, in one joined query, the crop fields scheduled on every service order of a given
 * agricultural year and season, with each field's sequence and area on that order.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class RelatorioDetalhadoDeOperacoesAgricolasReader
    {
        /// <summary>As lavouras programadas em cada ordem de serviço do ano agrícola e safra.</summary>
        private IEnumerable<RelatorioDetalhadoDeOperacoesAgricolasDTO.LavouraDeOrdem> recuperaLavourasDasOrdens(int idAnoAgricola, string safra)
        {
            // The join to the order serves only the year and season filter. ToList runs the query
            // at once.
            return (from l in Db.GetTable<LavouraDeOrdemDeServicoEntity>()
                    join o in Db.GetTable<OrdemDeServicoEntity>() on l.IdOrdemDeServico equals o.Id
                    where o.IdAnoAgricola == idAnoAgricola && o.Safra == safra
                    select new RelatorioDetalhadoDeOperacoesAgricolasDTO.LavouraDeOrdem { IdOrdem = l.IdOrdemDeServico, IdLavoura = l.IdLavoura, Sequencia = l.Sequencia, Area = l.Area }).ToList();
        }
    }
}
