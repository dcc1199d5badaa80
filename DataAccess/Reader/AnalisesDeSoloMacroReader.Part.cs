/*
 * Maps each soil-analysis row to its DTO as a composable query, adding the agricultural year
 * through a correlated subquery.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class AnalisesDeSoloMacroReader
    {
        /// <summary>The soil analyses, each with the agricultural year its sampling date falls in.</summary>
        IQueryable<AnaliseDeSoloMacroDTO> QueryAnalises =>
            from a in Db.GetTable<AnaliseDeSoloMacroEntity>()
            select new AnaliseDeSoloMacroDTO
            {
                // AnoFormatado is the agricultural year whose inclusive date range holds the
                // sampling date. It is null when no year does, and when years overlap, which one
                // is picked is not ordered.
                Id = a.Id, IdTalhao = a.IdTalhao, DataDaAmostragem = a.DataDaAmostragem, DataDoLaudo = a.DataDoLaudo,
                AnoFormatado = Db.GetTable<AnoAgricolaEntity>().Where(ano => ano.DataInicial <= a.DataDaAmostragem && ano.DataFinal >= a.DataDaAmostragem).Select(ano => ano.AnoFormatado).FirstOrDefault(),
                NumeroDaAmostra = a.NumeroDaAmostra, Profundidade = a.Profundidade, PhCaCl2 = a.PhCaCl2, PhSmp = a.PhSmp, Al = a.Al, Mo = a.Mo,
                PMehlich = a.PMehlich, K = a.K, Ca = a.Ca, Mg = a.Mg, Ctc = a.Ctc, V = a.V
            };
    }
}
