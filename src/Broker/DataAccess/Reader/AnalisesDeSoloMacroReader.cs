/*
 * Builds the full analysis list from QueryAnalises, sorted by AnoFormatado, then DataDaAmostragem,
 * then NumeroDaAmostra, and calls Normaliza on the DTO before returning it.
 */
using System.Linq;
using DataTransfer.DTO;
using static DataTransfer.DTO.AnalisesDeSoloMacroDTO;

namespace DataAccess.Reader
{
	public partial class AnalisesDeSoloMacroReader : BasicReader
	{
		public AnalisesDeSoloMacroDTO ListaAnalises()
		{
			var dto = new AnalisesDeSoloMacroDTO();
			dto.Analises = QueryAnalises.OrderBy(a => a.AnoFormatado).ThenBy(a => a.DataDaAmostragem).ThenBy(a => a.NumeroDaAmostra).ToList();
			dto.Normaliza();
			return dto;
		}
	}
}
