/*
 * Assembles one pesagem with its insumos, its animal items and the insumo quantities of each item.
 * Consulta first loads the header. It then loads the insumos and items, both ordered by Id, and
 * fills NomeDoTouro from the repository's Coberturas. Last, it builds a dense grid of sub-items:
 * every item gets one entry per insumo, in insumo order, with zero where nothing was stored. The
 * three query properties only compose joins, and Consulta executes them.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.interfaces;
using DataAccess.Entity;
using DataAccess.Context;

namespace DataAccess.Reader
{
	public partial class PesagemVacinacaoReader : BasicReader
	{
		/// <summary>
		/// Consulta is its only user here: it lists the Coberturas of a pesagem through it.
		/// </summary>
		private readonly IRepositorio repositorio = new Repositorio();

		/// <summary>
		/// Inner joins, so an insumo whose stock item or unit row is missing drops out of Insumos
		/// and therefore out of every item's sub-item grid.
		/// </summary>
		public IQueryable<PesagemVacinacaoDTO.Insumo> QueryInsumos
		{
			get
			{
				var insumos = Db.GetTable<InsumoDePesagemVacinacaoEntity>();
				var itensDeEstoque = Db.GetTable<ItemDeEstoqueEntity>();

				return insumos.Join(itensDeEstoque, insumo => insumo.IdItemDeEstoque, itemDeEstoque => itemDeEstoque.Id, (insumo, itemDeEstoque) => new { insumo, itemDeEstoque })
							.Join(Db.GetTable<UnidadeDeMedidaEntity>(), h => h.itemDeEstoque.IdUnidade, unidade => unidade.Id, (h, unidade) => new PesagemVacinacaoDTO.Insumo()
							{
								AbreviaturaUnidade = unidade.Abreviatura,
								Id = h.insumo.Id,
								IdItemDeEstoque = h.insumo.IdItemDeEstoque,
								IdPesagemVacinacao = h.insumo.IdPesagemVacinacao,
								Nome = h.itemDeEstoque.Nome
							});
			}
		}

		/// <summary>
		/// The join to AnimalEntity projects no animal column and only acts as a filter: items
		/// whose IdAnimal has no animal row are excluded.
		/// </summary>
		public IQueryable<PesagemVacinacaoDTO.Item> QueryItens
		{
			get
			{
				var itens = Db.GetTable<ItemDePesagemVacinacaoEntity>();
				var animais = Db.GetTable<AnimalEntity>();

				return itens.Join(animais, item => item.IdAnimal, animal => animal.Id, (item, animal) => new PesagemVacinacaoDTO.Item()
				{
					CodigoAnimal = item.CodigoAnimal,
					CodigoAntigo = item.CodigoAntigo,
					Id = item.Id,
					IdAnimal = item.IdAnimal,
					IdLocalDeDestino = item.IdLocalDeDestino,
					IdPesagemVacinacao = item.IdPesagemVacinacao,
					Peso = item.Peso
				});
			}
		}

		/// <summary>
		/// Sub-item rows hold no pesagem id of their own, so the join to the parent item supplies
		/// IdPesagemVacinacao for filtering.
		/// </summary>
		public IQueryable<PesagemVacinacaoDTO.SubItem> QuerySubItens
		{
			get
			{
				var subitens = Db.GetTable<SubItemDePesagemVacinacaoEntity>();
				var itens = Db.GetTable<ItemDePesagemVacinacaoEntity>();

				return subitens.Join(itens, subitem => subitem.IdItemDePesagemVacinacao, item => item.Id, (subitem, item) => new PesagemVacinacaoDTO.SubItem()
				{
					Id = subitem.Id,
					IdInsumoDePesagemVacinacao = subitem.IdInsumoDePesagemVacinacao,
					IdItemDePesagemVacinacao = subitem.IdItemDePesagemVacinacao,
					IdPesagemVacinacao = item.IdPesagemVacinacao,
					Quantidade = subitem.Quantidade
				});
			}
		}

		public PesagemVacinacaoDTO Consulta(int idPesagemVacinacao)
		{
			var pesagem = QueryPesagens.FirstOrDefault(p => p.Id == idPesagemVacinacao);
			// A missing header returns null before any detail query runs.
			if (pesagem == null)
				return null;
			pesagem.Insumos = QueryInsumos
								.Where(i => i.IdPesagemVacinacao == idPesagemVacinacao)
								.OrderBy(i => i.Id)
								.ToList();
			pesagem.Itens = QueryItens
								.Where(i => i.IdPesagemVacinacao == idPesagemVacinacao)
								.OrderBy(i => i.Id)
								.ToList();

			// Keyed by IdAnimal. ToDictionary throws if two Coberturas share an IdAnimal.
			var coberturas = repositorio.Coberturas
					.ListaCoberturasDaPesagemVacinacao(idPesagemVacinacao)
					.ToDictionary(c => c.IdAnimal);
			foreach (var item in pesagem.Itens)
			{
				// Items whose animal has no cobertura keep NomeDoTouro unset.
				if (coberturas.ContainsKey(item.IdAnimal))
					item.NomeDoTouro = coberturas[item.IdAnimal].NomeDoTouro;
			}

			// Grouped by item id so each item reaches its stored sub-items without a query per
			// item.
			var subitens = QuerySubItens
							.Where(s => s.IdPesagemVacinacao == idPesagemVacinacao)
							.ToLookup(s => s.IdItemDePesagemVacinacao);
			foreach (var item in pesagem.Itens)
			{
				// An item with no stored sub-items gets an empty dictionary. A duplicate insumo id
				// within one item makes ToDictionary throw.
				var subitensDoItem = subitens[item.Id].ToDictionary(s => s.IdInsumoDePesagemVacinacao);
				// Example: with insumos A, B and C and a stored quantity 5 only for B, the item's
				// list becomes 0, 5, 0. Stored sub-items whose insumo is not in Insumos are
				// dropped. The rebuilt entries carry no Id or IdPesagemVacinacao.
				item.SubItens = new List<PesagemVacinacaoDTO.SubItem>();
				foreach (var insumo in pesagem.Insumos)
				{
					var subitem = new PesagemVacinacaoDTO.SubItem()
					{
						IdInsumoDePesagemVacinacao = insumo.Id,
						IdItemDePesagemVacinacao = item.Id,
						Quantidade = subitensDoItem.ContainsKey(insumo.Id) ? subitensDoItem[insumo.Id].Quantidade : 0M
					};
					item.SubItens.Add(subitem);
				}
			}

			return pesagem;
		}
	}
}
