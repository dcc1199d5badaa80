/*
 * Fetches a single payable DTO, either by its id or by its origin string and origin id. It returns
 * the first match, or null when nothing matches.
 */
using System.Linq;
using DataAccess.Context;
using DataTransfer.DTO;
using Domain.interfaces;

namespace DataAccess.Reader
{
	public partial class ContaAPagarReader : BasicReader
	{
		public ContaAPagarDTO ConsultaContaAPagar(int idContaAPagar)
		{
			var query = QueryContasAPagar.Where(c => c.Id == idContaAPagar);
			return query.FirstOrDefault();
		}

		public ContaAPagarDTO ConsultaContaAPagarDaOrigem(string origem, int idOrigem)
		{
			var query = QueryContasAPagar.Where(c => c.Origem == origem && c.IdOrigem == idOrigem);
			return query.FirstOrDefault();
		}
	}
}
