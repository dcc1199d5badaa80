/*
 * Looks up one analysis by id through QueryAnalises and returns the first match, or the default
 * value when no row has that id.
 */
using System.Linq;
using DataTransfer.DTO;
using DataAccess.Entity;
using DataAccess.Context;
using Domain.Produtos;
using static DataTransfer.DTO.AnaliseDeMilhoDTO;

namespace DataAccess.Reader
{
	public partial class AnaliseDeMilhoReader : BasicReader
	{
		public AnaliseDeMilhoDTO ConsultaAnalise(int idAnalise)
		{
			var dto = QueryAnalises.FirstOrDefault(a => a.Id == idAnalise);
			return dto;
		}
	}
}
