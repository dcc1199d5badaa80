/*
 * Fills one row of the receivables summary for an age class. Open receivables of the selected
 * companies whose due date falls in the class's day range are read, together with the principal
 * and exchange variation already received. Their open balances are then summed by kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class ResumoDeContasAReceberReader
    {
        /// <summary>Soma o saldo a receber das contas em aberto cujo vencimento, em dias a contar de hoje (negativo se vencida), cai na faixa da classe: previsões, títulos e os dois juntos.</summary>
        private void carregaValores(bool isFiltrarEmpresas, List<int> idsEmpresas, ResumoDeContasAReceberDTO.Item item, ClasseDeContaAReceberEntity classe)
        {
            var hoje = DateTime.Today;
            // Days count from today, so a class from -30 to -1 covers receivables due in the last
            // 30 days. A null bound leaves that side of the range open.
            DateTime? vencimentoInicial = classe.DiasInicial == null ? (DateTime?)null : hoje.AddDays(classe.DiasInicial.Value);
            DateTime? vencimentoFinal = classe.DiasFinal == null ? (DateTime?)null : hoje.AddDays(classe.DiasFinal.Value);
            // Only rows with no settlement date count. When isFiltrarEmpresas is false, the
            // company list is ignored.
            var contas = from conta in Db.ContasAReceber
                         where conta.DataLiquidacao == null
                               && (!isFiltrarEmpresas || idsEmpresas.Contains(conta.IdEmpresa))
                               && (vencimentoInicial == null || conta.DataVencimento >= vencimentoInicial)
                               && (vencimentoFinal == null || conta.DataVencimento <= vencimentoFinal)
                         let recebimentos = Db.GetTable<RecebimentoDeTitulo>().Where(r => r.IdContaAReceber == conta.Id)
                         select new Item
                         {
                             Tipo = conta.Tipo, ValorPrincipal = conta.ValorPrincipal, ValorDosJurosAReceber = conta.ValorDosJurosAReceber,
                             ValorDaMultaAReceber = conta.ValorDaMultaAReceber, ValorDeOutrosAcrescimosAReceber = conta.ValorDeOutrosAcrescimosAReceber,
                             ValorDosDescontosAAplicar = conta.ValorDosDescontosAAplicar, ValorDaVariacaoCambial = conta.ValorDaVariacaoCambial,
                             ValorPrincipalRecebido = recebimentos.Sum(r => (decimal?)r.ValorPrincipal) ?? 0,
                             ValorDaVariacaoCambialRecebida = recebimentos.Sum(r => (decimal?)r.ValorDaVariacaoCambial) ?? 0
                         };
            // The query runs once, and the split by Tipo and the SaldoAReceber sums happen in
            // memory. Kinds other than Previsao and Titulo fall into neither total.
            var saldos = contas.ToList();
            item.Previsoes = saldos.Where(c => c.Tipo == "Previsao").Sum(c => c.SaldoAReceber);
            item.Titulos = saldos.Where(c => c.Tipo == "Titulo").Sum(c => c.SaldoAReceber);
            item.PrevisoesETitulos = item.Previsoes + item.Titulos;
        }
    }
}
