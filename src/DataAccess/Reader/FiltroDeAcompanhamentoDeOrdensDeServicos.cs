/*
 * Builds the default filter for tracking service orders: sorted selectable lists of crop years,
 * seasons, farms, crops and operations. It preselects the latest crop year and the "VERÃO" season,
 * and starts with every farm, crop and operation selected.
 */
using System.Linq;
using DataAccess.Context;
using Domain.dto;
using Domain.selectable;

namespace DataAccess.Reader {
	public class FiltroDeAcompanhamentoDeOrdensDeServicosReader : BasicReader {
		public FiltroDeAcompanhamentoDeOrdensDeServicosDTO Consulta() {
			var novoFiltro = new FiltroDeAcompanhamentoDeOrdensDeServicosDTO();
			var repo = new Repositorio();
			var idsEmpresasPermitidas = repo.Empresas.ListaIdsDasEmpresasPermitidas();
			novoFiltro.AnosAgricolas = new SelectableListFactory().Cria(new AnoAgricolaReader().ListaAnos().OrderBy(a=>a.AnoFormatado));
			novoFiltro.Safras = new SelectableListFactory().Cria(Constants.Constants.Safras.Itens);
			
			// Only farms belonging to companies the current user is permitted to see are offered.
			novoFiltro.Fazendas = new SelectableListFactory().Cria(repo.Fazendas.ListaFazendas()
				.Where(f => idsEmpresasPermitidas.Contains(f.IdEmpresa))
				.OrderBy(f => f.Nome));

			novoFiltro.Culturas = new SelectableListFactory().Cria(repo.Culturas.Lista().OrderBy(c => c.Nome));
			novoFiltro.Operacoes = new SelectableListFactory().Cria(repo.OperacoesAgricolas.Lista().OrderBy(o => o.Nome));
			novoFiltro.IdAnoAgricola = new AnoAgricolaReader().ConsultaUltimoAno().Id;
			novoFiltro.Safra = "VERÃO";
			// All farms, crops and operations start selected, so the default filter covers each of
			// them.
			novoFiltro.Fazendas.ApplySelection(true);
			novoFiltro.Culturas.ApplySelection(true);
			novoFiltro.Operacoes.ApplySelection(true);
			return novoFiltro;
		}
	}
}
