/*
 * Narrows the shared QueryLavouras query with chained Where filters, which combine as AND, and
 * materializes the result with ToList or FirstOrDefault. Overloads differ in which of year, farm,
 * company, crop and season they fix. Two of them also limit rows to the repository's permitted
 * companies.
 */
using DataAccess.Context;
using DataTransfer.Proxy;
using System.Collections.Generic;
using System.Linq;
using Domain.interfaces;

namespace DataAccess.Reader {
    public partial class LavourasProxyReader : BasicReader {
        readonly IRepositorio repositorio = new Repositorio();

        /// <summary>
        /// A lavoura must match one listed year and one listed farm; an empty list for either gives
        /// an empty result.
        /// </summary>
        public List<LavouraProxy> ListaLavouras(
            IEnumerable<int> idsAnosAgricolas,
            IEnumerable<int> idsFazendas) {

            var query = QueryLavouras;
            query = query.Where(l => idsAnosAgricolas.Contains(l.IdAnoAgricola));
            query = query.Where(l => idsFazendas.Contains(l.IdFazenda));
            return query.ToList();
        }

        public List<LavouraProxy> ListaLavouras(
            int idAnoAgricola,
            int idEmpresa,
            IEnumerable<int> idsCulturas) {

            var query = QueryLavouras.Where(l => l.IdAnoAgricola == idAnoAgricola);
            query = query.Where(l => l.IdEmpresa == idEmpresa);
            query = query.Where(l => idsCulturas.Contains(l.IdCultura));
            return query.ToList();
        }

        public List<LavouraProxy> ListaLavouras(int idCultura, int idAnoAgricola, string safra, int idFazenda) {
            var query = QueryLavouras;
            query = query.Where(l => l.IdCultura == idCultura);
            query = query.Where(l => l.IdAnoAgricola == idAnoAgricola);
            query = query.Where(l => l.Safra == safra);
            query = query.Where(l => l.IdFazenda == idFazenda);
            // Only this overload sorts its result, by plot name.
            query = query.OrderBy(l => l.NomeDoTalhao);
            return query.ToList();
        }

        public List<LavouraProxy> ListaLavouras(int idAnoAgricola, int idCultura) {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            // A lavoura of a company outside the permitted list is dropped even when its year and
            // crop match.
            var query = QueryLavouras.Where(lavoura => lavoura.IdAnoAgricola == idAnoAgricola && lavoura.IdCultura == idCultura && idsEmpresas.Contains(lavoura.IdEmpresa));
            return query.ToList();
        }

        /// <summary>
        /// Keeps active lavouras with an active cost center that are not fully harvested: one at
        /// 99.5 percent harvested is listed, one at 100 is not.
        /// </summary>
        public List<LavouraProxy> ListaLavourasParaPesagem() {
            var query = QueryLavouras
                .Where(l => l.IsLavouraAtiva)
                .Where(l => l.IsCentroDeCustoAtivo)
                .Where(l => l.PercentagemColhida < 100);

            return query.ToList();
        }

        public List<LavouraProxy> ListaLavourasAtivasDaCultura(int idCultura) {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            var query = QueryLavouras.Where(l => idsEmpresas.Contains(l.IdEmpresa) && l.IdCultura == idCultura && l.IsLavouraAtiva);
            return query.ToList();
        }

        public LavouraProxy ConsultaLavoura(int idLavoura) {
            // Returns the first lavoura with that id, or the type's default when none matches.
            return QueryLavouras.FirstOrDefault(l => l.Id == idLavoura);
        }
    }
}
