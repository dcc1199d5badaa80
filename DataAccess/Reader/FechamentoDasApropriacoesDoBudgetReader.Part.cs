using System;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;

namespace DataAccess.Reader
{
    public partial class FechamentoDasApropriacoesDoBudgetReader
    {
        /// <summary>The appropriations to budget accounts of the companies and bank accounts the filter allows (transfers only if it asks for them).</summary>
        private IQueryable<ApropriacaoDoBudgetDBView> QueryApropriacoes
        {
            get
            {
                var idsEmpresas = filtro.IsFiltrarEmpresas ? filtro.IdsEmpresas.Intersect(IdsEmpresasPermitidas).ToList() : IdsEmpresasPermitidas;
                var idsContasCorrentes = filtro.IsFiltrarContasCorrentes ? filtro.IdsContasCorrentes.Intersect(IdsContasCorrentesPermitidas).ToList() : IdsContasCorrentesPermitidas;
                var transferencias = Db.GetTable<MovimentacaoFinanceiraEntity>().Where(m => m.IdTransferencia != null).Select(m => m.Id);
                return Db.GetTable<ApropriacaoDoBudgetDBView>().Where(a => idsEmpresas.Contains(a.IdEmpresa) &&
                    a.IdContaCorrente != null && idsContasCorrentes.Contains(a.IdContaCorrente.Value) &&
                    (filtro.IsConsiderarTransferencias || a.Origem != "Movimentação Financeira" || !transferencias.Contains(a.IdOrigem)));
            }
        }

        /// <summary>Net of the appropriations from the start of the budget's agricultural year up to the period's start (none when the period has no start).</summary>
        private decimal recuperaSaldoInicialDoBudget()
        {
            if (!filtro.Periodo.ConsiderarDataInicial) return 0;
            var dataInicial = filtro.Periodo.DataInicial;
            return QueryApropriacoes.Where(a => a.Data >= dataInicialDoBudget && a.Data < dataInicial)
                .Select(a => a.Natureza == "ENTRADA" ? a.Valor : -a.Valor).ToList().Sum();
        }

        /// <summary>The period's appropriations summed by nature (ENTRADA, SAIDA).</summary>
        private IQueryable<Movimentacao> recuperaEntradasESaidasDoBudget()
        {
            var periodo = filtro.Periodo;
            return QueryApropriacoes.Where(a => (!filtro.IsFiltrarData || !periodo.ConsiderarDataInicial || a.Data >= periodo.DataInicial) &&
                    (!filtro.IsFiltrarData || !periodo.ConsiderarDataFinal || a.Data <= periodo.DataFinal))
                .GroupBy(a => a.Natureza).Select(g => new Movimentacao { Natureza = g.Key, Valor = g.Sum(a => a.Valor) });
        }
    }
}
