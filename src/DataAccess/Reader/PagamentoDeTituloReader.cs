/*
 * Lists the payments of one payable, ordered by payment date from oldest to newest.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataTransfer.DTO;
using Domain.interfaces;

namespace DataAccess.Reader
{
	public partial class PagamentoDeTituloReader : BasicReader
	{
		private readonly IRepositorio repositorio = new Repositorio();
		public List<PagamentoDeTituloDTO> ListaPagamentos(int idContaAPagar)
		{
			var query = QueryPagamentos.Where(p => p.IdContaAPagar == idContaAPagar)
				.OrderBy(p => p.DataPagamento);

			return query.ToList();
		}
	}
}
