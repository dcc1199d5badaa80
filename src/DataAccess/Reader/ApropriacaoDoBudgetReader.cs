/*
 * Reads the budget appropriation rows for one origin and origin id from a database view and folds
 * them into a single DTO. The DTO carries the summed value, a description and one item per row
 * with its account, percentage and value.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataTransfer.DTO;

namespace DataAccess.Reader {
	public class ApropriacaoDoBudgetReader : BasicReader {
		private IQueryable<ApropriacaoDoBudgetDBView> QueryItens {
			get {
				var queryApropriacao =
						(from apropriacao in Db.GetTable<ApropriacaoDoBudgetDBView>() select apropriacao);
				return queryApropriacao;
			}
		}

		public ApropriacaoDoBudgetDTO ConsultaApropriacao(string origem, int idOrigem) {
			var queryApropriacao = QueryItens;
			// Both filters are composed on the query before ToList runs, so only rows matching the
			// origin and its id are loaded.
			queryApropriacao = queryApropriacao.Where(a => a.Origem == origem);
			queryApropriacao = queryApropriacao.Where(a => a.IdOrigem == idOrigem);
			var apropriacao = queryApropriacao.ToList();
			// An origin with no appropriation rows yields null rather than an empty DTO.
			if(!apropriacao.Any()) return null;

			var result = new ApropriacaoDoBudgetDTO();
			result.Origem = origem;
			result.IdOrigem = idOrigem;
			// The total is the sum of every row's value, e.g. rows of 100 and 50 give 150.
			result.Valor = apropriacao.Sum(r => r.Valor);
			// The description comes from the first row only.
			result.Descricao = apropriacao.Any() ? apropriacao.First().Descricao : string.Empty;
			result.Itens = new List<ApropriacaoDoBudgetDTO.Item>();

			foreach (var item in apropriacao)
			{
				var i = new ApropriacaoDoBudgetDTO.Item();
				i.IdApropriacao = item.IdApropriacao;
				i.IdConta = item.IdContaDoBudget;
				i.NomeDaConta = item.NomeDaConta;
				i.Percentagem = item.Percentagem;
				i.Valor = item.Valor;
				result.Itens.Add(i);
			}
			return result;
		}
	}
}
