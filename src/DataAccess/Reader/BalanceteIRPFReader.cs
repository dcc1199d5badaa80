/*
 * Produces a per-account balance report for a set of companies, where each account row holds an
 * opening balance, period debits and credits, and a closing balance, all signed as debits minus
 * credits. ConsultaBalancete runs a fixed sequence: it loads every account, applies the stored
 * initial balances, adds postings dated between the balance date and the start date, loads
 * postings inside the period, rolls child accounts up into their parents, and then filters rows.
 * Every step changes the same Detalhes list in place, so the order matters. The roll-up needs all
 * leaf values already loaded, and filtering comes last so that parents have already absorbed the
 * children it removes.
 */
using System.Collections.Generic;
using DataAccess;
using DataTransfer.DTO;
using System.Linq;
using DataAccess.Entity;
using System;
using System.Data.Linq;
using DataAccess.Repository;

namespace DataAccess.Reader
{
    public class BalanceteIRPFReader : BasicReader
    {
        /// <summary>
        /// Throws if the selected companies have initial balances on different dates, or if
        /// DataInicial falls before that shared date.
        /// </summary>
        public BalanceteDTO ConsultaBalancete(FiltroDoBalanceteIRPFDTO filtro)
        {
            var balancete = new BalanceteDTO() 
            {
                Detalhes = this.QueryContas.ToList()
            };

            var saldosPorEmpresa = new SaldoInicialIRPFRepository().ListaSaldos(filtro.IdsEmpresas);

            // With no stored balances the start date itself stands in as the balance date, so the
            // earlier-movement window becomes empty: it would need a date both after and before
            // DataInicial.
            if (saldosPorEmpresa.Any() && saldosPorEmpresa.Select(s => s.DataDeReferencia).Distinct().Count() > 1)
                throw new Exception("Empresas com saldos iniciais em datas diferentes!");

            var dataSaldosIniciais = saldosPorEmpresa.Any() ? saldosPorEmpresa.First().DataDeReferencia : filtro.DataInicial;

            // Postings before the balance date are not covered by any query, so an earlier start
            // date would give an incomplete opening balance.
            if(filtro.DataInicial < dataSaldosIniciais)
                throw new Exception($"Data inicial inferior à data de implantação dos saldos ({dataSaldosIniciais:dd/MM/yyyy})");

            //consolidar saldos por conta contabil
            var saldosPorContaContabil = this.consolidaSaldosPorContaContabil(saldosPorEmpresa);

            //carregar saldos no dto com detalhes
            this.carregaSaldosIniciais(balancete, saldosPorContaContabil);

            //recupera movimentos entre o saldo inicial e a data inicial
            var movimentosAnteriores = this.recuperaMovimentosAnteriores(dataSaldosIniciais, filtro);

            //carrega os movimentos anteriores no dto com detalhes
            this.carregaMovimentosAnteriores(balancete, movimentosAnteriores);

            //recupera movimentos entre a data inicial e final (saldo)
            var movimentos = this.recuperaMovimentos(filtro);

            //carrega os movimentos no dto com detalhes
            this.carregaMovimentos(balancete, movimentos);

            // Runs only after opening balances and period movements are loaded, because parents
            // are built from their children's final values.
            this.calculaBalancete(balancete);

            if (!filtro.IncluirContasSemSaldo)
                this.removeContasSemSaldo(balancete);

            // Always applied, even when accounts without a balance are kept.
            this.removeContasDeGrauSuperior(balancete, filtro.IdGrau);

            return balancete;
        }

        /// <summary>
        /// Both bounds are exclusive, so postings on the balance date are left out here. Postings
        /// on DataInicial are also left out here, because recuperaMovimentos counts them. The query
        /// is deferred and runs when carregaMovimentosAnteriores builds its dictionary. Partidas
        /// whose Natureza is neither DEBITO nor CREDITO add nothing to either sum.
        /// </summary>
        private IQueryable<Movimento> recuperaMovimentosAnteriores(DateTime dataDoSaldoInicial, FiltroDoBalanceteIRPFDTO filtro)
        {
            var tblLancamento = Db.GetTable<LancamentoIRPFEntity>();
            var tblPartida = Db.GetTable<PartidaIRPFEntity>();
            var query = tblLancamento
                .Join(tblPartida, lancamento => lancamento.Id, partida => partida.IdLancamento,
                        (lancamento, partida) => new { lancamento, partida})
            .Where(j => filtro.IdsEmpresas.Contains(j.lancamento.IdEmpresa)
                    && j.lancamento.DataReferencia < filtro.DataInicial
                    && j.lancamento.DataReferencia > dataDoSaldoInicial)
            .GroupBy(j => j.partida.IdContaIRPF, colecao => colecao.partida)
            .Select(grupo => new Movimento
            {
                IdContaContabil = grupo.Key,
                ValorDebitos = grupo.Sum(p => p.Natureza == "DEBITO" ? p.Valor : 0),
                ValorCreditos = grupo.Sum(p => p.Natureza == "CREDITO" ? p.Valor : 0),
            });

            return query;
        }

        /// <summary>
        /// Both bounds are inclusive, and the grouping matches recuperaMovimentosAnteriores, giving
        /// one row per account with its debit and credit totals.
        /// </summary>
        private IQueryable<Movimento> recuperaMovimentos(FiltroDoBalanceteIRPFDTO filtro)
        {
            var tblLancamento = Db.GetTable<LancamentoIRPFEntity>();
            var tblPartida = Db.GetTable<PartidaIRPFEntity>();
            var query = tblLancamento
                .Join(tblPartida, lancamento => lancamento.Id, partida => partida.IdLancamento,
                        (lancamento, partida) => new { lancamento, partida})
            .Where(j => filtro.IdsEmpresas.Contains(j.lancamento.IdEmpresa)
                    && j.lancamento.DataReferencia >= filtro.DataInicial
                    && j.lancamento.DataReferencia <= filtro.DataFinal)
            .GroupBy(j => j.partida.IdContaIRPF, colecao => colecao.partida)
            .Select(grupo => new Movimento
            {
                IdContaContabil = grupo.Key,
                ValorDebitos = grupo.Sum(p => p.Natureza == "DEBITO" ? p.Valor : 0),
                ValorCreditos = grupo.Sum(p => p.Natureza == "CREDITO" ? p.Valor : 0),
            });

            return query;
        }

        /// <summary>
        /// Net initial balance of one account across all selected companies.
        /// </summary>
        class Saldo
        {
            public int IdContaContabil { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// Debit and credit totals of one account over a date window.
        /// </summary>
        class Movimento
        {
            public int IdContaContabil { get; set; }
            public decimal ValorDebitos { get; set; }
            public decimal ValorCreditos { get; set; }
        }

        /// <summary>
        /// Flattens each company's balance list, then sums debit minus credit per account, with
        /// null amounts counted as zero. For example, company A debits 100 to an account and
        /// company B credits 30 to the same account, which gives a Valor of 70.
        /// </summary>
        private Dictionary<int, Saldo> consolidaSaldosPorContaContabil(List<SaldosIniciaisIRPFContainerDTO> saldosPorEmpresa)
        {
            var saldos = new List<SaldosIniciaisIRPFContainerDTO.Saldo>();
            foreach (var saldosEmpresa in saldosPorEmpresa)
            {
                saldos.AddRange(saldosEmpresa.SaldosSemHierarquia);
            }

            var saldosPorContaContabil = saldos
                .GroupBy(saldo => saldo.IdConta)
                .Select(grupo => new Saldo() {
                    IdContaContabil = grupo.Key,
                    Valor = grupo.Sum(s => s.ValorDebito.GetValueOrDefault() - s.ValorCredito.GetValueOrDefault())
                });
            
            var saldosPorConta = saldosPorContaContabil.ToDictionary(s => s.IdContaContabil);

            return saldosPorConta;
        }

        private void carregaSaldosIniciais(BalanceteDTO balancete, Dictionary<int, Saldo> saldos)
        {
            foreach (var detalhe in balancete.Detalhes)
            {
                // Accounts with no stored balance keep the SaldoInicial the DTO already holds.
                if(!saldos.ContainsKey(detalhe.IdConta))
                    continue;
                
                detalhe.SaldoInicial = saldos[detalhe.IdConta].Valor;
            }
        }

        private void carregaMovimentosAnteriores(BalanceteDTO balancete, IQueryable<Movimento> queryMovimentosAnteriores)
        {
            var movimentosPorConta = queryMovimentosAnteriores.ToDictionary(m => m.IdContaContabil);

            foreach (var detalhe in balancete.Detalhes)
            {
                if(!movimentosPorConta.ContainsKey(detalhe.IdConta))
                    continue;

                var movimento = movimentosPorConta[detalhe.IdConta];
                // Earlier movements shift the opening balance forward to DataInicial. For example,
                // an opening of 70 with earlier debits of 20 and credits of 5 becomes 85.
                detalhe.SaldoInicial = detalhe.SaldoInicial + movimento.ValorDebitos - movimento.ValorCreditos;
            }
        }

        private void carregaMovimentos(BalanceteDTO balancete, IQueryable<Movimento> queryMovimentos)
        {
            var movimentosPorConta = queryMovimentos.ToDictionary(m => m.IdContaContabil);
            
            foreach (var detalhe in balancete.Detalhes)
            {
                if(!movimentosPorConta.ContainsKey(detalhe.IdConta))
                    continue;

                var movimento = movimentosPorConta[detalhe.IdConta];

                // Assigns rather than adds, so this must be the only step that loads period
                // movements.
                detalhe.Debitos = movimento.ValorDebitos;
                detalhe.Creditos = movimento.ValorCreditos;
            }
        }

        private void calculaBalancete(BalanceteDTO balancete)
        {
            // Root accounts, those without a parent, start the recursion, and each call covers its
            // whole subtree.
            var contasMaes = balancete.Detalhes
                                .Where(d => !d.IdContaMae.HasValue)
                                .ToList();

            foreach (var contaMae in contasMaes)
            {
                this.calculaDetalhe(balancete, contaMae);
            }
        }

        private void removeContasSemSaldo(BalanceteDTO balanceteDTO)
        {
            var detalhes = new List<BalanceteDTO.Detalhe>();

            foreach(var detalhe in balanceteDTO.Detalhes)
            {
                // A row is dropped only when all four amounts are zero, so an account that nets to
                // zero but had movement is kept.
                if(detalhe.SaldoInicial == decimal.Zero
                    && detalhe.Creditos == decimal.Zero
                    && detalhe.Debitos == decimal.Zero
                    && detalhe.SaldoAtual == decimal.Zero)
                    continue;
                
                detalhes.Add(detalhe);
            }

            balanceteDTO.Detalhes = detalhes;
        }

        private void removeContasDeGrauSuperior(BalanceteDTO balancete, int idGrau)
        {
            // Looks up the numeric level for IdGrau and keeps only rows at that level or higher in
            // the tree, meaning a lower or equal Grau number.
            var grau = new GrauDeContaContabilRepository().ConsultaGrau(idGrau).Grau;
            balancete.Detalhes = balancete.Detalhes.Where(d => d.Grau <= grau).ToList();
        }

        /// <summary>
        /// Depth-first roll-up: each child is completed before its values are added to the parent.
        /// The closing balance is then recomputed from the summed amounts. For example, a parent
        /// with no own postings and one child with an opening of 85, debits of 10 and credits of 40
        /// ends with a closing balance of 85 + 10 − 40 = 55, the same as the child.
        /// </summary>
        private void calculaDetalhe(BalanceteDTO balancete, BalanceteDTO.Detalhe detalhe)
        {
            var detalhesFilhas = balancete.Detalhes.Where(d => d.IdContaMae == detalhe.IdConta).ToList();

            foreach (var detalheFilha in detalhesFilhas)
            {
                this.calculaDetalhe(balancete, detalheFilha);
                detalhe.SaldoInicial += detalheFilha.SaldoInicial;
                detalhe.Debitos += detalheFilha.Debitos;
                detalhe.Creditos += detalheFilha.Creditos;
                detalhe.SaldoAtual += detalheFilha.SaldoAtual;
            }

            detalhe.SaldoAtual = detalhe.SaldoInicial + detalhe.Debitos - detalhe.Creditos;
        }

        private IQueryable<BalanceteDTO.Detalhe> QueryContas
        {
            get
            {
                // Rows are ordered by Classificacao, and the later filters keep that order. The
                // query is deferred until ToList in ConsultaBalancete.
                var query = Db.GetTable<ContaIRPFEntity>()
                                    .OrderBy(conta => conta.Classificacao)
                                    .Select(conta => new BalanceteDTO.Detalhe()
                                    {
                                        CodigoReduzidoConta = conta.CodigoReduzido,
                                        ClassificacaoConta = conta.Classificacao,
                                        Grau = conta.Grau,
                                        IdContaMae = conta.IdContaMae,
                                        Natureza = conta.Natureza,
                                        IdConta = conta.Id,
                                        NomeConta = conta.Nome
                                    });

                return query;
            }
        }
    }
}
