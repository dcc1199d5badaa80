/*
 * Groups the loads (romaneios) received for storage by the plot of their crop field. For each plot
 * it gives the load count, the average minutes between loads and the total net weight. The query
 * reads the fields idsEmpresas, dataInicial, dataFinal, idsItensDeEstoque and
 * idsLocaisDeArmazenagem, which must be set before it runs.
 */
using System.Linq;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class PainelDaRecepcaoDeGraosReader
    {
        /// <summary>Loads received for storage in the period, by the plot (talhão) of the crop they came from.</summary>
        private IQueryable<PainelDaRecepcaoDeGraosDTO.Item> recuperaRecepcaoPorTalhao()
        {
            // The producer is matched against idsEmpresas. The date test uses the date part only,
            // inclusive at both ends. Loads without producer, farm or destination are excluded,
            // and the inner joins drop loads whose crop field has no plot.
            return from romaneio in Db.GetTable<Romaneio>()
                   join lavoura in Db.GetTable<Lavoura>() on romaneio.IdLavoura equals lavoura.Id
                   join talhao in Db.GetTable<Talhao>() on lavoura.IdTalhao equals talhao.Id
                   where
                      (romaneio.IdProdutor != null && idsEmpresas.Contains(romaneio.IdProdutor.Value)) &&
                      romaneio.DataDaEntrada.Date >= dataInicial && romaneio.DataDaEntrada.Date <= dataFinal &&
                      romaneio.Finalidade == "ARMAZENAGEM" && romaneio.IdFazenda != null && romaneio.IdLocalDestino != null &&
                      idsItensDeEstoque.Contains(romaneio.IdItemDeEstoque) && idsLocaisDeArmazenagem.Contains(romaneio.IdLocalDestino.Value)
                   group romaneio by talhao.Codigo into grupo
                   orderby grupo.Key
                   select new PainelDaRecepcaoDeGraosDTO.Item
                   {
                       // The interval is the span from first to last load in whole minutes,
                       // divided by the gaps between loads using integer division. Three loads
                       // spanning 125 minutes give 125 / 2 = 62. A single load gives 0.
                       Descricao = grupo.Key,
                       NumeroDeCargas = grupo.Count(),
                       IntervaloEntreCargas = grupo.Count() > 1 ? (int)(grupo.Max(r => r.DataDaEntrada) - grupo.Min(r => r.DataDaEntrada)).TotalMinutes / (grupo.Count() - 1) : 0,
                       Peso = grupo.Sum(r => r.PesoLiquidoFinalDestino)
                   };
        }
    }
}
