/*
 * Builds a report through one report instance that the reader owns: ListaAnalises replaces its
 * Itens with the rows from recuperaItens for the filter, then calls Normaliza and returns that
 * same object.
 */
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.interfaces;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq.Expressions;

namespace DataAccess.Reader
{
	public partial class AnalisesDeMilhoReader : BasicReader
	{
		private readonly Repositorio repositorio = new Repositorio();

		readonly AnalisesDeMilhoDTO relatorio = new AnalisesDeMilhoDTO
		{
			Itens = new List<AnalisesDeMilhoDTO.Item>()
		};

		public AnalisesDeMilhoDTO ListaAnalises(FiltroDeAnalisesDeMilhoDTO filtro)
		{
			// Each call overwrites Itens on the shared instance, so a report returned earlier by
			// this reader changes too.
			relatorio.Itens = recuperaItens(filtro).ToList();
			relatorio.Normaliza();
			return relatorio;
		}
	}
}
