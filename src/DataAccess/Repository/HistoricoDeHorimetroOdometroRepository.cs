/*
 * Builds hour-meter and odometer histories for fixed-asset items by pairing each item with its
 * readings. Items and readings are loaded in one query each for a list of ids. The readings are
 * then grouped by item id. It also records a reset of an item's meter, which is written to the
 * database at once.
 */
using Domain.Almoxarifado;
using Domain.Operacoes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Domain.interfaces;
using Domain.Exceptions;
using Infra.HTTP;

using Domain.Imobilizado;
using DataAccess.Entity;
using DataAccess.DBView;

namespace DataAccess.Repository
{
	public class HistoricoDeHorimetroOdometroRepository : RepositoryBase, IHistoricoDeHorimetroOdometroRepository
	{
		public List<HistoricoDeHorimetroOdometroBO> ListaHistoricos(List<int> idsItensDeImobilizado)
		{
			var itens = listaItens(idsItensDeImobilizado);

			// A lookup returns an empty sequence for an id with no readings. For example, with ids
			// [5, 7] and readings only for 5, item 7 still gets a history with an empty Leituras
			// list.
			ILookup<int,HistoricoDeHorimetroOdometroBO.Leitura> leituras = listaLeituras(idsItensDeImobilizado).ToLookup(l=>l.IdItemDeImobilizado);

			var lista = new List<HistoricoDeHorimetroOdometroBO>();

			// Ids with no matching item are left out of the result even if readings exist for
			// them.
			foreach (var item in itens)
			{
				var historico = new HistoricoDeHorimetroOdometroBO
				{
					Item = item,
					Leituras = leituras[item.Id].ToList()
				};
				lista.Add(historico);
			}

			return lista;
		}

		
		public HistoricoDeHorimetroOdometroBO ConsultaHistorico(int idItemDeImobilizado)
		{
			List<int> idsItensDeImobilizado = new List<int>{ idItemDeImobilizado};

			var historico= new HistoricoDeHorimetroOdometroBO();

			historico.Item = listaItens(idsItensDeImobilizado).FirstOrDefault();

			// A single-item query, unlike ListaHistoricos, fails when the item does not exist.
			if (historico.Item == null)  throw new Exception("Item não encontrado no inventário!");

			historico.Leituras = listaLeituras(idsItensDeImobilizado);

			return historico;
		}

		public void SalvaZeramentoDeHorimetroOdometro(int idItemDeImobilizado, DateTime dataDeReferencia)
		{
			try
			{
				var zar = new ZeramentoDeHorimetroOdometroEntity();

				zar.DataDeReferencia = dataDeReferencia;
				zar.IdItemDeImobilizado = idItemDeImobilizado;

				Db.GetTable<ZeramentoDeHorimetroOdometroEntity>().InsertOnSubmit(zar);

				// Submitted here, so the reset is stored as soon as the method returns.
				Db.SubmitChanges();
			}
			catch (Exception e)
			{
				// A foreign-key failure on this constraint is turned into a readable message;
				// every other error is rethrown with its original stack.
				if (e.Message.ToUpper().Contains("ZERAMENTODEHORIMETROODOMETRO_FK01")) throw new Exception("Item do imobilizado não encontrado!");

				throw;
			}
		}

		List<HistoricoDeHorimetroOdometroBO.ItemDeImobilizado> listaItens(List<int> idsItensDeImobilizado)
		{
			var itens = from item in Db.ItensDeImobilizado.Cast<ItemDeImobilizadoEntity>().Where(item => idsItensDeImobilizado.Contains(item.Id))
						select new HistoricoDeHorimetroOdometroBO.ItemDeImobilizado
						{
							CodigoDeFrota = item.CodigoDeFrota,
							Descricao = item.Descricao,
							Id = item.Id
						};

			return itens.ToList();
		}

		List<HistoricoDeHorimetroOdometroBO.Leitura> listaLeituras(List<int> idsItensDeImobilizado)
		{
			// Sorted by DataDeReferencia ascending across all requested items.
			var leituras = from leitura in Db.GetTable<LeituraDeHorimetroOdometroDBView>().Where(leitura => idsItensDeImobilizado.Contains(leitura.IdItemDeImobilizado)).OrderBy(leitura => leitura.DataDeReferencia)
						   select new HistoricoDeHorimetroOdometroBO.Leitura
						   {
							   DataDeReferencia = leitura.DataDeReferencia,
							   Detalhes = leitura.Detalhes,
							   IdItemDeImobilizado = leitura.IdItemDeImobilizado,
							   IdOrigem = leitura.IdOrigem,
							   Valor = leitura.Valor,
							   Origem = leitura.Origem
						   };

			return leituras.ToList();
		}
	}
}
