/*
 * Reads cost-allocation figures from two database views for the allocation report.
 * recuperaItensRegimeDeCaixa totals cash debits and credits per company, cost center and account
 * in the database, attaches names and account codes, and converts the rows in memory.
 * recuperaCreditosDeRateios totals allocation credits per account and cost center with no company
 * filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class RateiosReader
    {
        /// <summary>Débitos e créditos de caixa por empresa, centro de custo e conta no período (view_rateioLancamentoCaixa).</summary>
        private IEnumerable<RelatorioDeRateioDTO.Item> recuperaItensRegimeDeCaixa(List<int> idsEmpresas, DateTime? dataInicial, DateTime? dataFinal)
        {
            // A null dataInicial or dataFinal leaves that side of the range open. Both bounds are
            // inclusive and are compared against DataReferencia as given, with no rounding to
            // whole days.
            var grupos = Db.GetTable<RateioLancamentoCaixaDBView>()
                .Where(r => idsEmpresas.Contains(r.IdEmpresa) && (dataInicial == null || r.DataReferencia >= dataInicial) && (dataFinal == null || r.DataReferencia <= dataFinal))
                .GroupBy(r => new { r.IdEmpresa, r.IdCentroDeCusto, r.IdContaContabil })
                .Select(g => new { g.Key.IdEmpresa, g.Key.IdCentroDeCusto, g.Key.IdContaContabil, Debitos = g.Sum(r => r.ValorDebitos), Creditos = g.Sum(r => r.ValorCreditos) });
            // Each from-with-Where acts as an inner join, so a group whose company, cost center or
            // account row is missing is dropped. Groups whose debits and credits both total 0 are
            // also dropped: a 500 debit with a 0 credit is kept, while 0 and 0 is not.
            var itens = from g in grupos
                        from empresa in Db.GetTable<EmpresaEntity>().Where(e => e.Id == g.IdEmpresa)
                        from centro in Db.GetTable<CentroDeCusto>().Where(c => c.Id == g.IdCentroDeCusto)
                        from conta in Db.GetTable<ContaContabilEntity>().Where(c => c.Id == g.IdContaContabil)
                        where g.Debitos != 0 || g.Creditos != 0
                        select new { g, NomeDaEmpresa = empresa.Nome, NomeDoCentroDeCusto = centro.Nome, NomeDaConta = conta.Nome, conta.Classificacao, conta.CodigoReduzido };
            // The rows are materialized first, so Convert.ToInt32 runs in .NET on each
            // CodigoReduzido rather than in SQL. The view's credits are reported as
            // OutrosCreditos.
            return itens.ToList().Select(i => new RelatorioDeRateioDTO.Item
            {
                IdEmpresa = i.g.IdEmpresa, IdCentroDeCusto = i.g.IdCentroDeCusto, IdConta = i.g.IdContaContabil,
                NomeDaEmpresa = i.NomeDaEmpresa, NomeDoCentroDeCusto = i.NomeDoCentroDeCusto, NomeDaConta = i.NomeDaConta,
                ClassificacaoDaConta = i.Classificacao, CodigoReduzidoDaConta = Convert.ToInt32(i.CodigoReduzido), Debitos = i.g.Debitos, OutrosCreditos = i.g.Creditos
            }).ToList();
        }

        /// <summary>Créditos de rateio do período por conta e centro de custo (view_rateio): no regime de caixa eles vêm da apropriação, não do caixa.</summary>
        private IEnumerable<CreditoDeRateio> recuperaCreditosDeRateios(DateTime? dataInicial, DateTime? dataFinal)
        {
            // Only rows with a nonzero ValorCreditosDeRateio are grouped, so a pair whose rows are
            // all 0 yields no entry. The sums are computed in SQL and loaded with ToList. The
            // final Select is lazy, so each enumeration of the result builds new CreditoDeRateio
            // objects from the loaded list.
            return Db.GetTable<RateioDBView>()
                .Where(r => r.ValorCreditosDeRateio != 0 && (dataInicial == null || r.DataReferencia >= dataInicial) && (dataFinal == null || r.DataReferencia <= dataFinal))
                .GroupBy(r => new { r.IdContaContabil, r.IdCentroDeCusto })
                .Select(g => new { g.Key.IdContaContabil, g.Key.IdCentroDeCusto, Valor = g.Sum(r => r.ValorCreditosDeRateio) })
                .ToList()
                .Select(c => new CreditoDeRateio { IdContaContabil = c.IdContaContabil, IdCentroDeCusto = c.IdCentroDeCusto, Valor = c.Valor });
        }
    }
}
