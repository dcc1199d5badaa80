using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class OrcamentoReader
    {
        /// <summary>The realized accounting (accrual) movement of the companies' business units in the period, per account and month.</summary>
        public List<MovimentoContabilPorContaEMesDTO> ListaMovimentoContabilPorContaMesEUnidadeDeNegocio(IEnumerable<int> idsEmpresas, IEnumerable<int> idsUnidadesDeNegocio, DateTime dataInicial, DateTime dataFinal)
            => agregaPartidas(Db.GetTable<PartidaContabil>().Where(p => p.IdUnidadeDeNegocio != null && idsUnidadesDeNegocio.Contains(p.IdUnidadeDeNegocio.Value)), idsEmpresas, dataInicial, dataFinal);

        /// <summary>The realized accounting (accrual) movement of the companies' cost centres in the period, per account and month.</summary>
        public List<MovimentoContabilPorContaEMesDTO> ListaMovimentoContabilPorContaMesECentroDeCusto(IEnumerable<int> idsEmpresas, IEnumerable<int> idsCentrosDeCustos, DateTime dataInicial, DateTime dataFinal)
            => agregaPartidas(Db.GetTable<PartidaContabil>().Where(p => p.IdCentroDeCusto != null && idsCentrosDeCustos.Contains(p.IdCentroDeCusto.Value)), idsEmpresas, dataInicial, dataFinal);

        /// <summary>The cash movement of the companies' business units in the period, per account and month.</summary>
        public List<MovimentoContabilPorContaEMesDTO> ListaMovimentoDeCaixaPorContaMesEUnidadeDeNegocio(IEnumerable<int> idsEmpresas, IEnumerable<int> idsUnidadesDeNegocio, DateTime dataInicial, DateTime dataFinal)
        {
            return (from lancamento in Db.GetTable<LancamentoCaixaDBView>()
                    where lancamento.IdUnidadeDeNegocio != null && idsEmpresas.Contains(lancamento.IdEmpresa) && idsUnidadesDeNegocio.Contains(lancamento.IdUnidadeDeNegocio.Value)
                          && lancamento.DataReferencia >= dataInicial && lancamento.DataReferencia <= dataFinal
                    select new { lancamento.IdContaContabil, lancamento.DataReferencia, lancamento.ValorEntrada, lancamento.ValorSaida }).ToList()
                   .GroupBy(l => new { l.IdContaContabil, l.DataReferencia.Month })
                   .Select(g => new MovimentoContabilPorContaEMesDTO { IdConta = g.Key.IdContaContabil, Mes = g.Key.Month, Valor = g.Sum(l => l.ValorEntrada ?? l.ValorSaida ?? 0) })
                   .ToList();
        }

        /// <summary>Sums the non-forecast entries of the companies in the period per account and month, each on the side of its
        /// account's nature (debits of a DEVEDORA account add, its credits subtract; the other way round for CREDORA).</summary>
        private List<MovimentoContabilPorContaEMesDTO> agregaPartidas(IQueryable<PartidaContabil> partidas, IEnumerable<int> idsEmpresas, DateTime dataInicial, DateTime dataFinal)
        {
            return (from p in partidas
                    join conta in Db.GetTable<ContaContabilEntity>() on p.IdContaContabil equals conta.Id
                    where !p.IsPrevisao && idsEmpresas.Contains(p.IdEmpresa) && p.DataReferencia >= dataInicial && p.DataReferencia <= dataFinal
                    select new { p.IdContaContabil, p.DataReferencia, p.Natureza, p.Valor, NaturezaDaConta = conta.Natureza }).ToList()
                   .GroupBy(p => new { p.IdContaContabil, p.DataReferencia.Month })
                   .Select(g => new MovimentoContabilPorContaEMesDTO
                   {
                       IdConta = g.Key.IdContaContabil, Mes = g.Key.Month,
                       Valor = g.Sum(p => (p.Natureza == "DEBITO") == (p.NaturezaDaConta == "DEVEDORA") ? p.Valor : -p.Valor)
                   }).ToList();
        }
    }
}
