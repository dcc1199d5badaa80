/*
 * Lists every permitted company for a crop year and marks each one closed or not closed. A company
 * counts as closed when it has at least one ledger entry in that year whose origin is the year-end
 * closing value. ListaEncerramentos builds the company query and the closed-company query, and
 * carregaEncerramentos runs both and sets each DTO's status.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.ContabilidadeGerencial;

namespace DataAccess.Reader {
	public class EncerramentoDeAnoExercicioReader : BasicReader {
		private readonly Repositorio repositorio = new Repositorio();


		public List<EncerramentoDeAnoExercicioDTO> ListaEncerramentos(int idAnoAgricola) {
			var queryEncerramentos = recuperaEncerramentos(idAnoAgricola);
			var queryLancamentos = recuperaLancamentos(idAnoAgricola);

			return carregaEncerramentos(queryEncerramentos, queryLancamentos);
		}

		/// <summary>
		/// Each DTO gets the requested year id; its status is left for carregaEncerramentos to set.
		/// </summary>
		private IQueryable<EncerramentoDeAnoExercicioDTO> recuperaEncerramentos(int idAnoAgricola) {
			var queryEncerramentos =
				repositorio.Empresas.ListaEmpresasPermitidas().AsQueryable()
					.Select(empresa => new EncerramentoDeAnoExercicioDTO() {
															IdAnoAgricola = idAnoAgricola,
															IdEmpresa = empresa.Id,
															NomeDaEmpresa = empresa.Nome
														});
			return queryEncerramentos;
		}

		private IQueryable<int> recuperaLancamentos(int idAnoAgricola) {
			var queryLancamentos = 
				from lancamento in Db.GetTable<LancamentoContabilEntity>()
				where lancamento.IdAnoAgricola == idAnoAgricola && lancamento.Origem == "EncerramentoDeExercicio"
				select lancamento.IdEmpresa;

			// Distinct keeps each company id once, which ToDictionary later needs because a
			// repeated key would throw.
			return queryLancamentos.Distinct();
		}

		private List<EncerramentoDeAnoExercicioDTO> carregaEncerramentos(IQueryable<EncerramentoDeAnoExercicioDTO> queryEncerramentos, IQueryable<int> queryLancamentos) {
			var encerramentos = queryEncerramentos.ToList();
			// The dictionary serves only as a set of closed company ids for quick lookup.
			var lancamentos = queryLancamentos.ToDictionary(l => l);

			foreach(var encerramento in encerramentos) {
				encerramento.Situacao = lancamentos.ContainsKey(encerramento.IdEmpresa)
					? "Encerrado"
					: "Não encerrado";
			}
			return encerramentos;
		}
	}
}
