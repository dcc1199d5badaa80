/*
 * Loads one payment authorization with its account description, its items and a favoured account
 * for each item. Consulta reads the header from a joined query, fills the items, then groups the
 * authorization's supplier accounts so each item can pick one.
 */
using System.Linq;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;

namespace DataAccess.Reader {
	public partial class AutorizacoesDePagamentoReader : RepositoryBase {
		/// <summary>
		/// Inner joins drop any authorization whose current account or company has no matching row;
		/// the description reads as company name, a dash, then account name.
		/// </summary>
		private IQueryable<AutorizacaoDePagamentoDTO> QueryAutorizacoes {
			get {
				var queryAutorizacoes =
					(from autorizacao in Db.GetTable<AutorizacaoDePagamentoEntity>()
						join contaCorrente in Db.GetTable<ContaCorrenteEntity>() on autorizacao.IdContaCorrente equals contaCorrente.Id
						join empresa in Db.GetTable<EmpresaEntity>() on contaCorrente.IdEmpresa equals empresa.Id
						select new AutorizacaoDePagamentoDTO() {
							DataDeReferencia = autorizacao.DataDeReferencia,
							DescricaoDaContaCorrente = empresa.Nome + " - " + contaCorrente.Nome,
							Id = autorizacao.Id,
							IdContaCorrente = autorizacao.IdContaCorrente,
							IdEmpresa = contaCorrente.IdEmpresa,
							PagamentoAutorizado = autorizacao.PagamentoAutorizado,
							TimeStamp = autorizacao.TimeStamp
						});

				return queryAutorizacoes;
			}
		}

		public AutorizacaoDePagamentoDTO Consulta(int idAutorizacao) {
			// Returns null when no authorization has this id, before any item query runs.
			var autorizacao = QueryAutorizacoes.FirstOrDefault(a => a.Id == idAutorizacao);
			if (autorizacao == null) return null;

			autorizacao.Itens = QueryItens.Where(i => i.IdAutorizacao == idAutorizacao).ToList();

			// The lookup groups accounts by supplier; a supplier with no accounts gives an empty
			// group, so its item's favoured account stays null.
			var contasCorrentes = QueryContasCorrentes
				.Where(c => c.IdAutorizacao == idAutorizacao)
				.ToLookup(c => c.IdFornecedor);

			// When a supplier has several accounts, the one with the highest IdConta wins, e.g. 7
			// over 3.
			foreach(var item in autorizacao.Itens)
				item.ContaFavorecida = contasCorrentes[item.IdFornecedor].OrderByDescending(c => c.IdConta).FirstOrDefault();

			return autorizacao;
		}
	}
}
