/*
 * Loads product classifications together with their items. QueryItens joins each item to its
 * variable to pick up the variable name. Lista attaches items to many headers using one item
 * query. Consulta does the same for a single id.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using DataAccess.Entity;
using DataAccess.Context;
using static DataTransfer.DTO.ClassificacaoDeProdutoDTO;

namespace DataAccess.Reader
{
	public partial class ClassificacaoDeProdutoReader : BasicReader
	{
		/// <summary>
		/// Inner join, so an item whose IdVariavel has no variable row never appears in any result
		/// here.
		/// </summary>
		private IQueryable<Item> QueryItens
		{
			get
			{
				var itens = Db.GetTable<ItemDeClassificacaoDeProdutoEntity>();
				var variaveis = Db.GetTable<VariavelDeClassificacaoDeGraosEntity>();

				var consulta = itens.Join(variaveis, item => item.IdVariavel, variavel => variavel.Id, (item, variavel) => new Item()
				{
					Id = item.Id,
					IdClassificacao = item.IdClassificacao,
					IdVariavel = item.IdVariavel,
					IsDescontoFixado = item.IsDescontoFixado,
					Leitura = item.Leitura,
					NomeDaVariavel = variavel.Nome,
					PercentagemDesconto = item.PercentagemDesconto,
					QuantidadeBase = item.QuantidadeBase,
					QuantidadeDesconto = item.QuantidadeDesconto
				});
				return consulta;
			}
		}

		public List<ClassificacaoDeProdutoDTO> Lista(IEnumerable<int> idsClassificacoes)
		{
			var dtos = QueryClassificacoes.Where(c => idsClassificacoes.Contains(c.Id)).ToList();
			// Grouping by classification id lets every header take its items from one query
			// instead of one query per header.
			var itens = QueryItens.Where(i => idsClassificacoes.Contains(i.IdClassificacao)).ToLookup(i => i.IdClassificacao);

			foreach (var dto in dtos)
			{
				// A header with no items gets an empty list, because the lookup yields an empty
				// sequence for an unknown key.
				dto.Itens = itens[dto.Id].ToList();
			}

			return dtos;
		}

		public ClassificacaoDeProdutoDTO Consulta(int idClassificacao)
		{
			var dto = QueryClassificacoes.FirstOrDefault(c => c.Id == idClassificacao);
			// The item query runs only when the header exists.
			if (dto == null)
				return null;

			dto.Itens = QueryItens.Where(i => i.IdClassificacao == idClassificacao).ToList();
			return dto;
		}
	}
}
