/*
 * Lists and looks up accounting accounts. One listing is restricted to the companies the user may
 * access, and another to accounts used within a recent window. Company and system-parameter access
 * goes through a repository created with each reader, while account rows come from QueryContas.
 */
using DataTransfer.DTO;
using Infra.Constants;
using Infra.DataUtil;
using Infra.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class ContaContabilReader : BasicReader
    {
        private readonly Domain.interfaces.IRepositorio repositorio = new Context.Repositorio();

        public List<ContaContabilDTO> ListaContas()
        {
            return QueryContas.ToList();
        }

        public List<ContaContabilDTO> ListaContasDoRazaoDeClientesFornecedores(FiltroDoRazaoDeClienteFornecedorDTO filtro)
        {
            // Companies chosen by the caller are intersected with the permitted ones, so a filter
            // can narrow access but never widen it. An empty filter means every permitted company.
            var idsEmpresas = filtro.IdsEmpresas.Any()
                ? repositorio.Empresas.ListaIdsDasEmpresasPermitidas().Intersect(filtro.IdsEmpresas)
                : repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            // Each date bound applies only when period filtering is on and that bound is flagged.
            // For example, with only ConsiderarDataInicial set, postings before DataInicial are
            // dropped and there is no upper limit.
            var contas = from partida in Db.GetTable<Domain.entity.PartidaContabil>()
                         join conta in QueryContas on partida.IdContaContabil equals conta.Id
                         where idsEmpresas.Contains(partida.IdEmpresa)
                                &&   filtro.IdsClientesFornecedores.Contains(partida.IdClienteFornecedor)
                                && (!filtro.IsFiltrarPeriodo || !filtro.Periodo.ConsiderarDataInicial || partida.DataReferencia >= filtro.Periodo.DataInicial)
                                && (!filtro.IsFiltrarPeriodo || !filtro.Periodo.ConsiderarDataFinal   || partida.DataReferencia <= filtro.Periodo.DataFinal)
                                && (filtro.IsIncluirPrevisoes || !partida.IsPrevisao)
                         orderby partida.DataReferencia, partida.IdLancamento
                         select conta;

            // Distinct collapses an account used by many postings into one entry.
            return contas.Distinct().ToList();
        }

        public List<ContaContabilDTO> ListaContasFrequentes(string natureza, string origem)
        {
            var parametro = repositorio.ParametrosDeSistema.ConsultaParametro(nameof(Parametro.PERIODO_BUSCA_CONTAS_FREQUENTES));

            // The value becomes the TimeSpan's day count, so it counts days. It defaults to 180
            // without the parameter, and a set value is clamped to 30..365, e.g. 400 becomes 365.
            var meses = 180;
            if (parametro is {})
            {
                meses = parametro.ValorAsInt;
                if (meses < 30) meses = 30;
                if (meses > 365) meses = 365;
            }

            var periodo = new TimeSpan(meses, 0, 0, 0);
            var desde = DateTime.Today.Subtract(periodo);

            // A MovimentacaoFinanceira origin reads accounts from financial movements, and any
            // other origin reads them from accounting postings, both since the computed date.
            var contas =
                origem == nameof(OrigemDoLancamento.MovimentacaoFinanceira) ?
                    QueryMovimentacoesFinanceiras(desde)
                    :
                    QueryPartidasContabeis(desde);

            // Grouping by Id runs in memory and keeps each account's first occurrence before
            // sorting by name.
            var frequentes = contas.ToLookup(c => c.Id);

            return
                frequentes
                .Select(c => c.First())
                .OrderBy(c => c.Nome)
                .ToList();
        }

        public ContaContabilDTO ConsultaConta(int idConta)
        {
            return QueryContas.FirstOrDefault(c => c.Id == idConta);
        }

    }
}
