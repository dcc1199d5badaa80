/*
 * Returns the analysis whose Id equals the argument from QueryAnalises, or the default value when
 * none matches.
 */
using System.Linq;
using DataTransfer.DTO;
using static DataTransfer.DTO.AnaliseDeSoloMacroDTO;

namespace DataAccess.Reader
{
	public partial class AnaliseDeSoloMacroReader : BasicReader
	{
		public AnaliseDeSoloMacroDTO ConsultaAnalise(int idAnalise)
		{
			var dto = QueryAnalises.FirstOrDefault(a => a.Id == idAnalise);
			return dto;
		}
	}
}
