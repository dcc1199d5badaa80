/*
 * Builds, for one IdAnoAgricola and IdFazenda, the list of Talhao rows ordered by Nome with their
 * AreaUtil, plus the planted area per season taken from Lavoura rows. Two queries run. The first
 * reads the plots. The second groups Lavoura rows by plot and Safra and sums their Area. That
 * result is turned into a lookup keyed by plot id, and the loop copies each season total onto the
 * matching plot DTO.
 */
namespace DataAccess.Reader
{
    using System.Linq;
    using DataTransfer.DTO;

    public class AreaDePlantioPorTalhaoReader : BasicReader
    {
        public AreaDePlantioPorTalhaoDTO ConsultaAreaDePlantioPorTalhao(int idAnoAgricola, int idFazenda)
        {
            var queryTalhoes =
                this.Db.GetTable<Domain.entity.Talhao>()
                    .Where(talhao => talhao.IdAnoAgricola == idAnoAgricola && talhao.IdFazenda == idFazenda)
                    .OrderBy(talhao => talhao.Nome)
                    .Select(talhao => new AreaDePlantioPorTalhaoDTO.Talhao
                                      {
                                          AreaUtil = talhao.AreaUtil,
                                          Codigo = talhao.Codigo,
                                          Id = talhao.Id,
                                          Nome = talhao.Nome
                                      });
            // ToList fixes the plot DTO objects so that the loop below changes the same instances
            // that end up in Talhoes.
            var talhoes = queryTalhoes.ToList();

            var queryAreasDePlantio =
                this.Db.GetTable<Domain.entity.Lavoura>()
                .Where(lavoura => lavoura.IdAnoAgricola == idAnoAgricola && lavoura.IdFazenda == idFazenda)
                .GroupBy(lavoura => new {lavoura.IdTalhao, lavoura.Safra})
                .Select(grupo => new { grupo.Key.IdTalhao, grupo.Key.Safra, AreaDePlantio = grupo.Sum(l => l.Area) });

            // ToLookup runs the grouped query. A plot with no Lavoura rows gets an empty sequence,
            // so its season areas keep their default values.
            var tabelaAreasDePlantio = queryAreasDePlantio.ToLookup(l => l.IdTalhao);

            foreach (var talhao in talhoes)
            {
                foreach (var areaDePlantio in tabelaAreasDePlantio[talhao.Id])
                {
                    // The match is exact and case-sensitive, and any Safra value other than these
                    // three is skipped.
                    switch (areaDePlantio.Safra)
                    {
                        case "INVERNO":   talhao.AreaDePlantioInverno = areaDePlantio.AreaDePlantio;  break;
                        case "VERÃO":     talhao.AreaDePlantioVerao = areaDePlantio.AreaDePlantio;    break;
                        case "SAFRINHA":  talhao.AreaDePlantioSafrinha = areaDePlantio.AreaDePlantio; break;
                    }
                }
            }

            var temporaria = new AreaDePlantioPorTalhaoDTO
                             {
                                 IdAnoAgricola = idAnoAgricola,
                                 IdFazenda = idFazenda,
                                 Talhoes = talhoes
                             };

            return temporaria;
        }
    }
}
