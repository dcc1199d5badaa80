/*
 * Builds a ledger-style statement for one accounting account and one cost center. It loads the
 * header names, pulls the non-forecast ledger entries in date order and, depending on the chosen
 * metric, divides the amounts by crop area or production. It then computes running balances,
 * appends a totals row and flips the balance signs for non-credit accounts. Consulta drives this
 * sequence, and the private steps share state through the fields it sets, so they depend on that
 * order. A second Consulta on the same instance appends to the rows already in detalhes.
 */
using DataAccess.Context;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.ContabilidadeGerencial;
using Domain.interfaces;
using Domain.PlanejamentoAgricola;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class DetalhesResultadoPorTalhaoReader : BasicReader
    {
        private readonly DetalhesResultadoPorTalhaoDTO detalhes;
        private FiltroDetalhesResultadoPorTalhaoDTO filtro;
        private PreferenciasDeResultadoPorTalhaoDTO preferencias;
        private ContaContabilBO contaContabil;
        private readonly IRepositorio repositorio = new Repositorio();

        public DetalhesResultadoPorTalhaoReader()
        {
            // The opening-balance row always sits at index 0 with a zero balance;
            // calculaSaldosDosDetalhes uses it as the seed for the running balance.
            this.detalhes = new DetalhesResultadoPorTalhaoDTO
            {
                Detalhes = new List<DetalhesResultadoPorTalhaoDTO.Detalhe>
                {
                    new DetalhesResultadoPorTalhaoDTO.Detalhe
                    {
                        IsSaldoInicial = true,
                        Descricao = "Saldo inicial",
                        ValorSaldo = new decimal(0)
                    }
                }
            };
        }

        public DetalhesResultadoPorTalhaoDTO Consulta(PreferenciasDeResultadoPorTalhaoDTO preferencias, FiltroDetalhesResultadoPorTalhaoDTO filtro)
        {
            this.filtro = filtro;
            this.preferencias = preferencias;

            carregaCabecalho();
            carregaDetalhes();

            // The metric strings must match exactly; any other value leaves the amounts in plain
            // currency.
            switch (preferencias.Metrica)
            {
                case "Valor por unidade de área":
                    calculaValorPorUnidadeDeArea();
                    break;
                case "Valor por unidade produzida":
                    calculaValorPorUnidadeProduzida();
                    break;
            }

            // Scaling runs before the balances so that both use the same unit. Totals come after
            // the balances so the totals row is not part of the running sum, and the sign flip
            // runs last so it also covers the totals row.
            calculaSaldosDosDetalhes();
            calculaSaldoFinal();
            inverteSinal();

            return detalhes;
        }

        private void carregaCabecalho()
        {
            // contaContabil is kept in a field because inverteSinal later reads its Natureza.
            contaContabil = repositorio.ContasContabeis.ConsultaConta(filtro.IdContaContabil);

            if (contaContabil == null)
                throw new Exception("Conta contábil não encontrada!");

            // The shared repository is assigned only when the entity has none.
            contaContabil.Repositorio = contaContabil.Repositorio ?? repositorio;

            detalhes.DescricaoDaContaContabil = $"{contaContabil.Nome} ({contaContabil.CodigoReduzido})";

            var centroDeCustos = repositorio.CentrosDeCustos.Consulta(filtro.IdCentroDeCustos);

            if (centroDeCustos == null)
                throw new Exception("Centro de custos não encontrado!");

            centroDeCustos.Repositorio = centroDeCustos.Repositorio ?? repositorio;

            detalhes.NomeDoCentroDeCustos = centroDeCustos.Nome;
        }

        private void carregaDetalhes()
        {
            var razao = Db.GetTable<RazaoDBView>();
            var anosAgricolas = Db.GetTable<AnoAgricolaEntity>();

            // The join only keeps entries whose agricultural year exists; the year itself never
            // reaches the output. Forecast entries are excluded.
            var listaSemOrdenacao = from lancamento in razao
                                    join anoAgricola in anosAgricolas on
                                        lancamento.IdAnoAgricola equals anoAgricola.Id
                                    where
                                        lancamento.IdContaContabil == filtro.IdContaContabil &&
                                        lancamento.IdCentroDeCusto == filtro.IdCentroDeCustos &&
                                        lancamento.IsPrevisao == false
                                    select new
                                    {
                                        lancamento,
                                        anoAgricola
                                    };

            // Entries on the same date are ordered by entry id, which keeps the running balance
            // order deterministic.
            var listaComOrdenacao = from c in listaSemOrdenacao
                                    orderby c.lancamento.DataReferencia, c.lancamento.IdLancamento
                                    select c;

            var queryFinal = from c in listaComOrdenacao
                             select new DetalhesResultadoPorTalhaoDTO.Detalhe
                             {
                                 IdMovimentacao = c.lancamento.IdLancamento,
                                 Data = c.lancamento.DataReferencia,
                                 Descricao = c.lancamento.Historico,
                                 Documento = c.lancamento.NumeroDocumento,
                                 ValorDebito = c.lancamento.Natureza.Equals("DEBITO") ? c.lancamento.Valor : (decimal?)null,
                                 ValorCredito = c.lancamento.Natureza.Equals("CREDITO") ? c.lancamento.Valor : (decimal?)null
                             };

            // The query executes here, and its rows go after the opening-balance row.
            detalhes.Detalhes.AddRange(queryFinal);
        }

        private void calculaValorPorUnidadeDeArea()
        {
            var lavoura = repositorio.Lavouras.ConsultaLavouraPeloCentroDeCustos(filtro.IdCentroDeCustos);

            if (lavoura == null)
                throw new Exception("Lavoura não encontrada!");

            // With zero area the amounts are left unscaled rather than divided by zero.
            if (lavoura.Area == 0)
                return;

            foreach (var detalhe in detalhes.Detalhes)
            {
                // Each amount is rounded to two places with decimal.Round's default banker's
                // rounding; for example, a debit of 1000 over an area of 3 becomes 333.33.
                detalhe.ValorCredito = detalhe.ValorCredito.HasValue ? decimal.Round(detalhe.ValorCredito.Value / lavoura.Area, 2) : (decimal?)null;
                detalhe.ValorDebito = detalhe.ValorDebito.HasValue ? decimal.Round(detalhe.ValorDebito.Value / lavoura.Area, 2) : (decimal?)null;
            }
        }

        private void calculaValorPorUnidadeProduzida()
        {
            var lavoura = repositorio.Lavouras.ConsultaLavouraPeloCentroDeCustos(filtro.IdCentroDeCustos);

            if (lavoura == null)
                throw new Exception("Lavoura não encontrada!");

            // For actual production, the first summary row for the crop is used, or 0 if there is
            // none.
            var producao = preferencias.IsProducaoEstimada
                ? lavoura.ProducaoEstimada
                : (decimal)((from sumario in Db.GetTable<SumarioDeProducaoPorLavouraDBView>()
                             where sumario.IdLavoura == lavoura.Id
                             select sumario
                           ).FirstOrDefault()?.Producao ?? 0);

            // With zero production the amounts are left unscaled rather than divided by zero.
            if (producao == 0)
                return;

            foreach (var detalhe in detalhes.Detalhes)
            {
                detalhe.ValorCredito = detalhe.ValorCredito.HasValue ? decimal.Round(detalhe.ValorCredito.Value / producao, 2) : (decimal?)null;
                detalhe.ValorDebito = detalhe.ValorDebito.HasValue ? decimal.Round(detalhe.ValorDebito.Value / producao, 2) : (decimal?)null;
            }
        }

        private void calculaSaldosDosDetalhes()
        {
            for (int i = 1; i < detalhes.Detalhes.Count; i++)
            {
                var anterior = detalhes.Detalhes[i - 1];
                var atual = detalhes.Detalhes[i];

                // The balance subtracts debits and adds credits, with a missing value counted as
                // zero. From an opening of 0, a debit of 100 gives -100, and a following credit of
                // 30 gives -70.
                atual.ValorSaldo = anterior.ValorSaldo - atual.ValorDebito.GetValueOrDefault() + atual.ValorCredito.GetValueOrDefault();
            }
        }

        private void calculaSaldoFinal()
        {
            // Sum over nullable values skips nulls, so the opening row, which has no amounts,
            // contributes nothing.
            var saldoFinal = new DetalhesResultadoPorTalhaoDTO.Detalhe
            {
                IsSaldoFinal = true,
                Descricao = "Totais/Saldo final",
                ValorDebito = detalhes.Detalhes.Sum(c => c.ValorDebito),
                ValorCredito = detalhes.Detalhes.Sum(c => c.ValorCredito)
            };

            // Because the opening balance is zero, this equals the last running balance; with
            // debit 100 and credit 30 it is -70.
            saldoFinal.ValorSaldo = saldoFinal.ValorCredito - saldoFinal.ValorDebito;

            detalhes.Detalhes.Add(saldoFinal);
        }

        private void inverteSinal()
        {
            // For any nature other than "CREDORA", every balance, including the totals row, is
            // negated, so -70 becomes 70. The debit and credit columns keep their signs.
            if (contaContabil.Natureza == "CREDORA")
                return;

            foreach (var detalhe in detalhes.Detalhes)
                detalhe.ValorSaldo = -detalhe.ValorSaldo;
        }
    }
}
