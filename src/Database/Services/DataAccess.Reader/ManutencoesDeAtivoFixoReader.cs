/*
 * Lists the maintenance records of companies the repository reports as permitted, optionally
 * limited to a reference-date period.
 */
using System.Linq;
using Domain.interfaces;
using DataAccess.Context;
using DataTransfer.DTO;

namespace DataAccess.Reader {

    public partial class ManutencoesDeAtivoFixoReader : BasicReader {

        private readonly IRepositorio repositorio = new Repositorio();

        public ManutencoesDeAtivoFixoDTO ListaManutencoes(BasicPeriodoDTO periodo) {
            var idsEmpresasPermitidas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            // Each date bound applies only when it is informed, and both are inclusive; with
            // neither bound, every record of the permitted companies is returned.
            var query = QueryManutencoes.Where(
                manutencao => idsEmpresasPermitidas.Contains(manutencao.IdEmpresa) &&
                              (!periodo.IsDataInicialInformada || manutencao.DataReferencia >= periodo.DataInicial) &&
                              (!periodo.IsDataFinalInformada || manutencao.DataReferencia <= periodo.DataFinal));

            return new ManutencoesDeAtivoFixoDTO {
                Manutencoes = query.ToList()
            };
        }
    }
}
