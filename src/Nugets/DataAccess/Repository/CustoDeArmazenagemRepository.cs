/*
 * Reads and writes storage-cost records, each tied to a storage location, a stock item and a
 * fortnight of a given month and year. The read query left-joins each cost to the stock movement
 * whose origin text is the technical-loss label and whose origin id is the cost's Id, and exposes
 * it as a business object. The listing methods filter that query and order by year, month and
 * fortnight. Save and delete only queue inserts, updates and deletions in the shared data context,
 * so nothing reaches the database until that context submits its changes.
 */
using Domain.Graos;
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;
using Domain.interfaces;

namespace DataAccess.Repository
{
	public class CustoDeArmazenagemRepository : RepositoryBase, ICustoDeArmazenagemRepository
	{
		public IQueryable<CustoDeArmazenagemBO> QueryCustos
		{
			get
			{
				// The grouping join with DefaultIfEmpty makes this a left join, so costs with no
				// matching movement still appear.
				return from custo in Db.GetTable<CustoDeArmazenagemEntity>()
					   join movimento in Db.GetTable<MovimentoDeEstoque>() on new { Origem = "Custo quebra técnica", IdOrigem = custo.Id } equals new { movimento.Origem, movimento.IdOrigem } into movimentos
					   from movimento in movimentos.DefaultIfEmpty()
					   select new CustoDeArmazenagemBO
					   {
						   BaseDeCalculo = custo.BaseDeCalculo,
						   CustoArmazenagem = custo.CustoArmazenagem,
						   CustoRecepcao = custo.CustoRecepcao,
						   Entradas = custo.Entradas,
						   Estoque = custo.Estoque,
						   Id = custo.Id,
						   IdItemDeEstoque = custo.IdItemDeEstoque,
						   IdLocalDeArmazenagem = custo.IdLocalDeArmazenagem,
						   IdMovimentoQuebraTecnica = movimento == null ? null : (int?)movimento.Id,
						   QuebraTecnica = custo.QuebraTecnica,
						   Ano = custo.Ano,
						   Mes = custo.Mes,
						   NumeroDaQuinzena = custo.Quinzena,
						   Saidas = custo.Saidas
					   };
			}
		}

		public List<CustoDeArmazenagemBO> ListaCustos(IEnumerable<int> idsCustos)
		{
			// Ids that match no row are simply absent from the result.
			var query = QueryCustos.Where(custo => idsCustos.Contains(custo.Id)).OrderBy(custo => custo.Ano).ThenBy(custo => custo.Mes).ThenBy(custo => custo.NumeroDaQuinzena);
			return query.ToList();
		}

		public List<CustoDeArmazenagemBO> ListaCustos(int idLocalDeArmazenagem, int idItemDeEstoque)
		{
			var query = QueryCustos.Where(custo => custo.IdLocalDeArmazenagem == idLocalDeArmazenagem && custo.IdItemDeEstoque == idItemDeEstoque).OrderBy(custo => custo.Ano).ThenBy(custo => custo.Mes).ThenBy(custo => custo.NumeroDaQuinzena);
			return query.ToList();
		}

		public void SalvaCustos(IEnumerable<CustoDeArmazenagemBO> custos)
		{
			var tabela = Db.GetTable<CustoDeArmazenagemEntity>();
			// Only positive Ids are fetched, in one query. With none, the query is skipped.
			var idsCustos = custos.Where(c => c.Id > 0).Select(c => c.Id).ToList();
			var custosEncontrados = idsCustos.Any() ? tabela.Cast<CustoDeArmazenagemEntity>().Where(c => idsCustos.Contains(c.Id)).ToDictionary(c => c.Id) : new Dictionary<int, CustoDeArmazenagemEntity>();
			foreach (var custo in custos)
			{
				// Id 0 marks a new cost. Any other Id, including a negative one, must be among the
				// loaded rows, or the exception stops the loop. Entities adapted before that stay
				// modified in the context.
				if (custo.Id == 0)
				{
					CustoDeArmazenagemEntity entity = new CustoDeArmazenagemEntity();
					adapta(custo, entity);
					// Lets the business object observe property changes the entity raises after it
					// is queued.
					entity.PropertyChanged += custo.EntityChanged;
					tabela.InsertOnSubmit(entity);
				}
				else
				{
					if (!custosEncontrados.ContainsKey(custo.Id)) throw new Exception("Custo não encontrado!");
					var entity = custosEncontrados[custo.Id];
					adapta(custo, entity);
				}
			}
		}

		public void ExcluiCustos(IEnumerable<int> idsCustos)
		{
			var tabela = Db.GetTable<CustoDeArmazenagemEntity>();
			var listaParaExcluir = tabela.Where(c => idsCustos.Contains(c.Id)).ToList();
			// Rows are only marked for deletion here.
			tabela.DeleteAllOnSubmit(listaParaExcluir);
 		}

		/// <summary>
		/// Copies every stored field, Id included. The loss-movement id is not copied because it
		/// comes only from the join.
		/// </summary>
		private void adapta(CustoDeArmazenagemBO bo, CustoDeArmazenagemEntity entity)
		{
			entity.Ano = bo.Ano;
			entity.Mes = bo.Mes;
			entity.Quinzena = bo.NumeroDaQuinzena;
			entity.BaseDeCalculo = bo.BaseDeCalculo;
			entity.CustoArmazenagem = bo.CustoArmazenagem;
			entity.CustoRecepcao = bo.CustoRecepcao;
			entity.Entradas = bo.Entradas;
			entity.Estoque = bo.Estoque;
			entity.Id = bo.Id;
			entity.IdItemDeEstoque = bo.IdItemDeEstoque;
			entity.IdLocalDeArmazenagem = bo.IdLocalDeArmazenagem;
			entity.QuebraTecnica = bo.QuebraTecnica;
			entity.Saidas = bo.Saidas;
		}
	}
}
