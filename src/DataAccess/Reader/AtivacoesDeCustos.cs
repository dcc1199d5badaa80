/*
 * Builds a cost activation report by merging two row sets that share a key. ListaAtivacoes keeps
 * the filter in a field, loads the cost rows into the report, and lets carregaAtivacoes copy
 * matching activation values onto them. Activation rows with no matching cost row are appended,
 * and the list is sorted. Company ids and the closing month are loaded from the repository on
 * first use and cached for the life of the reader.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Linq;
using Constants.Enums;
using Constants.Extensions;
using Constants.Helpers;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DataBase;
using DataTransfer.DTO;
using Domain;
using Domain.ContabilidadeDaFazendaBO;
using Domain.EntradasDeNotasBO;
using Domain.interfaces;
using Domain.ManutencaoBO;
using System.Collections.Generic;

namespace DataAccess.Reader
{
	public partial class AtivacoesDeCustosReader : BasicReader
	{
		#region Atributos
		private readonly DataAccess.Context.Repositorio repositorio = new DataAccess.Context.Repositorio();

		DataTransfer.DTO.FiltroDeAtivacoesDeCustosDTO filtro;

		List<int> idsEmpresas;
		public List<int> IdsEmpresas
		{
			get
			{
				// Loaded once; later reads return the same list without querying again.
				if (idsEmpresas == null)
				{
					idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
				}
				return idsEmpresas;
			}
		}

		DataTransfer.DTO.AtivacoesDeCustosDTO relatorio = new DataTransfer.DTO.AtivacoesDeCustosDTO
		{
			Itens = new List<DataTransfer.DTO.AtivacoesDeCustosDTO.Item>()
		};

		int? mesDeEncerramentoDeBalanco;
		public int MesDeEncerramentoDeBalanco
		{
			get
			{
				if (mesDeEncerramentoDeBalanco == null)
				{
					mesDeEncerramentoDeBalanco = repositorio.ParametrosDeSistema.ValorDeParametroAsInt("MES_INICIAL_DO_ANO_AGRICOLA");
					// The closing month is the month before the parameter's month. A parameter of
					// 7 gives 6, and any value of 1 or less gives 12.
					mesDeEncerramentoDeBalanco = mesDeEncerramentoDeBalanco > 1 ? mesDeEncerramentoDeBalanco - 1 : 12;
				}
				return mesDeEncerramentoDeBalanco.Value;
			}
		}
		#endregion

		#region Métodos públicos
		public AtivacoesDeCustosDTO ListaAtivacoes(FiltroDeAtivacoesDeCustosDTO filtro)
		{
			this.filtro = filtro;

			// Cost rows must be in the report before carregaAtivacoes runs, because that method
			// matches activations against them.
			relatorio.Itens = recuperaCustos().ToList();

			carregaAtivacoes(recuperaAtivacoes());

			relatorio.Normaliza();
			return relatorio;
		}
		#endregion

		#region Métodos privados
		private void carregaAtivacoes(IQueryable<AtivacoesDeCustosDTO.Item> queryAtivacoes)
		{
			// ToDictionary throws if two activation rows share the same company, agricultural
			// year, culture, year and month key.
			var dictionary = queryAtivacoes.ToDictionary(a => new { a.IdEmpresa, a.IdAnoAgricola, a.IdCultura, a.Ano, a.Mes });

			foreach (AtivacoesDeCustosDTO.Item item in relatorio.Itens)
			{
				var chave = new { item.IdEmpresa, item.IdAnoAgricola, item.IdCultura, item.Ano, item.Mes };
				if (!dictionary.ContainsKey(chave))
				{
					continue;
				}
				AtivacoesDeCustosDTO.Item itemAtivacao = dictionary[chave];
				item.Id = itemAtivacao.Id;
				item.ValorAtivado = itemAtivacao.ValorAtivado;
				// Removing a matched entry leaves only the activations with no cost row, and the
				// loop below appends those.
				dictionary.Remove(chave);
			}

			foreach (AtivacoesDeCustosDTO.Item itemAtivacao in dictionary.Values)
			{
				relatorio.Itens.Add(itemAtivacao);
			}

			// Re-sorting is needed because the unmatched activations were appended at the end.
			relatorio.Itens = relatorio.Itens.OrderBy(i => i.NomeDaEmpresa).ThenBy(i => i.NomeDoAnoAgricola).ThenBy(i => i.NomeDaCultura).ThenBy(i => i.Ano).ThenBy(i => i.Mes).ToList();
		}
		#endregion
	}
}
