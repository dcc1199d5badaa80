/*
 * Reads stock movements for the given locations and items, and nets them into one signed quantity
 * and value per location, item, lot and reference date. The results are gathered into one history
 * per location, item and lot, labelled with the location and item names. Item names come from a
 * single batch lookup, and location names from one query per new key. Each history's Calcula runs
 * only after all its dated balances are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DataTransfer.DTO;
using Domain.entity;
using Domain.Estoques;
using Domain.interfaces;

namespace DataAccess.Repository
{
	public partial class SaldoDeEstoqueRepository : RepositoryBase, ISaldoDeEstoqueRepository
	{
		public Dictionary<SaldoDeEstoqueDTO.ChaveLocalItem, HistoricoDeSaldosDeEstoqueDTO> ListaHistoricos(IEnumerable<int> idsLocais, IEnumerable<int> idsItens)
		{
			var mes = Db.GetTable<MovimentoDeEstoque>()
				.Where(m => idsLocais.Contains(m.IdLocal) && idsItens.Contains(m.IdItem));
			// Entries count positive and any other nature negative; for example, 10 in and 3 out
			// on one date give Quantidade 7.
			var resultado = mes
				.GroupBy(m => new { m.IdLocal, m.IdItem, m.NumeroDoLote, m.DataReferencia.Value })
				.Select(g => new SaldoDeEstoqueDTO
				{
					IdLocal = g.Key.IdLocal,
					IdItem = g.Key.IdItem,
					NumeroDoLote = g.Key.NumeroDoLote,
					DataReferencia = g.Key.Value,
					Quantidade = g.Sum(m => m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade),
					Valor = g.Sum(m => m.Natureza == "ENTRADA" ? m.Valor : -m.Valor)
				});
			var dicionarioItensPorId = new ItemDeEstoqueRepository()
				.Lista(idsItens)
				.ToDictionary(i => i.Id);
			// The grouped query runs here, so the loop below works on an in-memory list.
			var lista = resultado.ToList();
			var dicionario = new Dictionary<SaldoDeEstoqueDTO.ChaveLocalItem, HistoricoDeSaldosDeEstoqueDTO>(new SaldoDeEstoqueDTO.ChaveLocalItem.EqualityComparer());
			foreach (var i in lista)
			{
				var chave = new SaldoDeEstoqueDTO.ChaveLocalItem(i.IdLocal, i.IdItem, i.NumeroDoLote);
				// The location is looked up only when a key is first seen. Empty objects stand in
				// for a missing location or item, so their names take default values.
				if (!dicionario.ContainsKey(chave))
				{
					var local = new LocalDeArmazenagemRepository().ConsultaLocal(i.IdLocal) ?? new LocalDeArmazenagemBO();
					var item = dicionarioItensPorId.ContainsKey(i.IdItem) ? dicionarioItensPorId[i.IdItem] : new ItemDeEstoqueBO();
					var historico = new HistoricoDeSaldosDeEstoqueDTO
					{
						NomeDoLocal = local.Nome,
						NomeDoItem = item.Nome,
						NumeroDoLote = i.NumeroDoLote
					};
					dicionario.Add(chave, historico);
				}
				var saldo = new HistoricoDeSaldosDeEstoqueDTO.Saldo(i.DataReferencia, i.Quantidade, i.Valor);
				dicionario[chave].Saldos.Add(i.DataReferencia, saldo);
			}
			// Calcula is called after the loop because by then every dated balance has been added
			// to each history.
			foreach (HistoricoDeSaldosDeEstoqueDTO h in dicionario.Values)
			{
				h.Calcula();
			}
			return dicionario;
		}
	}
}
