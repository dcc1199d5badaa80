/*
 * Integration tests that seed rows through a shared database fixture, run the cash-flow readers
 * and compare their totals with figures worked out by hand from the seed. The readers cover
 * payables by due date, the financial balance, the projected monthly flow, the per-account layout
 * and client advances. Each test opens a Work, seeds companies, accounts, titles, payments,
 * purchase orders and ledger entries, then calls one reader. The reader cache is cleared by
 * database name after seeding configuration and again in a finally around each reader call, so
 * cached lists or parameters do not carry over into a later call or test.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.ContabilidadeGerencial;
using Domain.entity;
using Domain.selectable;
using Xunit;

namespace Tests.ReadersFluxo
{
    /// <summary>Contas a pagar por vencimento, balanço financeiro e fluxos de caixa.</summary>
    [Collection("Database")]
    public class FluxoDeCaixaTests
    {
        /// <summary>
        /// Because of the "Database" collection attribute, xUnit hands this same fixture instance
        /// to every class in that collection and runs those classes one at a time rather than in
        /// parallel.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public FluxoDeCaixaTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Seeds an active company and then drops this database's cache, so a reader that lists
        /// companies (such as MontaFiltroDefault) queries again instead of reusing a list built
        /// before the seed.
        /// </summary>
        private static EmpresaEntity Empresa(Work w, string nome)
        {
            var empresa = w.Seed(new EmpresaEntity { Nome = nome, Ativa = true });
            DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
            return empresa;
        }

        /// <summary>
        /// Builds an unsaved payable in currency 1 whose Valor equals its principal. Emission is 30
        /// days before the due date and the cash-flow date equals the due date, so a test places a
        /// title in a period or column just by picking the due date. The document number is "D"
        /// plus the amount, e.g. "D500".
        /// </summary>
        private static ContaAPagar Conta(int idEmpresa, int idFornecedor, string tipo, decimal principal, DateTime vencimento) =>
            new ContaAPagar { IdFornecedor = idFornecedor, IdEmpresa = idEmpresa, IdMoeda = 1, Origem = "Manual", Tipo = tipo, NumeroDocumento = "D" + principal, ValorPrincipal = principal,
                              Valor = principal, DataEmissao = vencimento.AddDays(-30), DataVencimento = vencimento, DataFluxoDeCaixa = vencimento };

        /// <summary>
        /// Expected: only the selected company's titles due inside the period, grouped per due day,
        /// each at principal minus what was paid, with forecasts included unless WithPrevisoes is
        /// turned off.
        /// </summary>
        [Fact]
        public void ContasAPagarPorVencimentoSomaOSaldoEmAbertoDasEmpresasMarcadasPorDiaNoPeriodo()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("MovimentacaoFinanceira", 1, "AnoAgricola", 0);
                var empresa = Empresa(w, "ZZ Fluxo");
                var outra = Empresa(w, "ZZ Outra");
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Fornecedor", Ativo = true });
                // 500 due 10/01 with 200 paid leaves 300 open; with the 100 forecast due the same
                // day the 10/01 group totals 400.
                var parcial = w.Seed(Conta(empresa.Id, fornecedor.Id, "Titulo", 500m, new DateTime(2031, 1, 10)));
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = parcial.Id, IdMovimentacaoFinanceira = 1, ValorPrincipal = 200m, ValorPago = 200m, DataPagamento = new DateTime(2031, 1, 5), FormaPagamento = "Dinheiro" });
                w.Seed(Conta(empresa.Id, fornecedor.Id, "Previsao", 100m, new DateTime(2031, 1, 10)));
                // Due 01/02, inside the period, so it forms the second group with 50.
                w.Seed(Conta(empresa.Id, fornecedor.Id, "Titulo", 50m, new DateTime(2031, 2, 1)));
                // Due 01/03, after DataFinal (28/02), so the 70 must not appear anywhere.
                w.Seed(Conta(empresa.Id, fornecedor.Id, "Titulo", 70m, new DateTime(2031, 3, 1)));
                // Belongs to the unselected company, so its 900 on the same day as the first group
                // must be left out.
                w.Seed(Conta(outra.Id, fornecedor.Id, "Titulo", 900m, new DateTime(2031, 1, 10)));

                var reader = new ContasAPagarPorVencimentoReader();
                FiltroDeContasAPagarPorVencimentoDTO filtro;
                // The default filter reads the company list, which is why the cache is dropped in
                // finally even if building the filter throws.
                try { filtro = reader.MontaFiltroDefault(); }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
                // Single throws if the freshly seeded company is missing from the default filter,
                // which also checks that the cache was cleared after Empresa.
                filtro.Empresas.Single(e => e.Id == empresa.Id).Selected = true;
                filtro.HasDataInicial = filtro.HasDataFinal = true;
                filtro.DataInicial = new DateTime(2031, 1, 1);
                filtro.DataFinal = new DateTime(2031, 2, 28);

                var detalhes = reader.MontaRelatorio(filtro).Details;
                // Group captions are the due dates formatted day/month/year, in date order.
                Assert.Equal(new[] { "10/01/2031", "01/02/2031" }, detalhes.Where(d => d.IsGroupSummary).Select(d => d.Caption));
                Assert.Equal(new[] { 400m, 50m }, detalhes.Where(d => d.IsGroupSummary).Select(d => d.Valor));
                // 400 + 50 = 450; the 70 and the 900 stay out.
                Assert.Equal(450m, detalhes.Single(d => d.IsSummary).Valor);

                filtro.WithPrevisoes = false;
                // Without forecasts the 100 Previsao drops out: 450 − 100 = 350.
                Assert.Equal(350m, reader.MontaRelatorio(filtro).Details.Single(d => d.IsSummary).Valor);
            }
        }
    
        /// <summary>
        /// Expected: bank, receivables and payables each split into opening balance (before the
        /// period) and period movement, payables also split into short and long term, and cash
        /// generation grouped by account.
        /// </summary>
        [Fact]
        public void BalancoFinanceiroSeparaSaldoAnteriorEMovimentoDoPeriodoELongoPrazoDoCurto()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("MovimentacaoFinanceira", 1, "AnoAgricola", 0, "ClienteFornecedor", 1);
                var empresa = Empresa(w, "ZZ Balanco");
                var transitorio = w.Seed(new ContaContabilEntity { CodigoReduzido = 99100, Classificacao = "ZZ.8", SequenciaClassificacao = "ZZ.8", Nome = "ZZ Transitorio", Grau = 1, Natureza = "D", Ativa = true });
                // Code 99101 is also stored in CONTA_CONTABIL_TRANSFERENCIAS below, which is what
                // makes its entries show as the TRANSFERÊNCIAS item.
                var transferencias = w.Seed(new ContaContabilEntity { CodigoReduzido = 99101, Classificacao = "ZZ.8.1", SequenciaClassificacao = "ZZ.8.1", Nome = "ZZ Transferencias", Grau = 2, Natureza = "D", Ativa = true, IdContaMae = transitorio.Id });
                var vendas = w.Seed(new ContaContabilEntity { CodigoReduzido = 99111, Classificacao = "ZZ.9.1", Nome = "ZZ Vendas", Grau = 2, Natureza = "C", Ativa = true, IdContaMae = w.ContaContabil(99110, "ZZ Receitas") });
                w.Parametro("CONTA_CONTABIL_TRANSFERENCIAS", "99101");
                var cc = w.Seed(new ContaCorrenteEntity { IdEmpresa = empresa.Id, Nome = "ZZ Banco", IdBanco = 1, TipoDeConta = "CORRENTE", Situacao = "ATIVA" });
                w.Seed(new PermissaoDeContaCorrenteEntity { IdContaCorrente = cc.Id, IdUsuario = w.Db.IdUsuario });
                // Dated before the period start, so its 1000 is the opening balance.
                w.Movimento(cc, "ENTRADA", new DateTime(2030, 12, 20), 1000m);
                // In-period entry of 300 credited to the sales account.
                w.Movimenta(cc, "ENTRADA", new DateTime(2031, 1, 5), Lancamentos.Credito(vendas.Id, 300m));
                // Two debits of 60 and 40 to the transfer account make one 100 outflow in the
                // period.
                w.Movimenta(cc, "SAIDA", new DateTime(2031, 1, 6), Lancamentos.Debito(transferencias.Id, 60m), Lancamentos.Debito(transferencias.Id, 40m));
                // Dated after the period end, so the 999 must not affect any figure.
                w.Movimento(cc, "SAIDA", new DateTime(2031, 2, 1), 999m);

                // Local helper: receivable for client 1 due and cash-dated 30 days after emission.
                ContaAReceber receber(DateTime emissao, decimal valor) => w.Seed(new ContaAReceber { IdCliente = 1, IdEmpresa = empresa.Id, IdMoeda = 1, Origem = "Manual", Tipo = "Titulo", ValorPrincipal = valor, DataEmissao = emissao, DataVencimento = emissao.AddDays(30), DataFluxoDeCaixa = emissao.AddDays(30) });
                var antiga = receber(new DateTime(2030, 11, 1), 200m);
                receber(new DateTime(2031, 1, 10), 400m);
                void recebe(DateTime data, decimal valor) => w.Seed(new RecebimentoDeTitulo { IdContaAReceber = antiga.Id, IdMovimentacaoFinanceira = 1, ValorPrincipal = valor, ValorRecebido = valor, DataRecebimento = data });
                // Received before the period, so the opening receivable balance is 200 − 20 = 180;
                // the 50 below counts as a period outflow.
                recebe(new DateTime(2030, 12, 10), 20m);
                recebe(new DateTime(2031, 1, 15), 50m);
                // Local helper: payable for supplier 1 whose emission date is overridden, since
                // opening balance versus period entry depends on emission.
                ContaAPagar pagar(DateTime emissao, DateTime vencimento, decimal valor) { var conta = Conta(empresa.Id, 1, "Titulo", valor, vencimento); conta.DataEmissao = emissao; return w.Seed(conta); }
                void paga(ContaAPagar conta, DateTime data, decimal valor) => w.Seed(new PagamentoDeTitulo { IdContaAPagar = conta.Id, IdMovimentacaoFinanceira = 1, ValorPrincipal = valor, ValorPago = valor, DataPagamento = data, FormaPagamento = "Dinheiro" });
                // Emitted before the period, due 2031, 30 paid before: short-term opening 300 − 30
                // = 270.
                paga(pagar(new DateTime(2030, 12, 1), new DateTime(2031, 1, 15), 300m), new DateTime(2030, 12, 15), 30m);
                // Emitted inside the period, due 2031: short-term inflow 100, and its 40 payment
                // is the short-term outflow.
                paga(pagar(new DateTime(2031, 1, 10), new DateTime(2031, 3, 1), 100m), new DateTime(2031, 1, 20), 40m);
                // Emitted before the period, due 2033: long-term opening 500 − 10 = 490; the 5
                // paid in January is its outflow.
                var longaAntiga = pagar(new DateTime(2030, 12, 1), new DateTime(2033, 1, 1), 500m);
                paga(longaAntiga, new DateTime(2030, 12, 20), 10m);
                paga(longaAntiga, new DateTime(2031, 1, 25), 5m);
                // Emitted in the period, due 2032: long-term inflow of 1000.
                pagar(new DateTime(2031, 1, 10), new DateTime(2032, 6, 1), 1000m);

                // Cleared before the reader runs so it sees the parameter and accounts seeded
                // above.
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                BalancoFinanceiroDTO balanco;
                try
                {
                    balanco = new BalancoFinanceiroReader().MontaBalanco(new FiltroDoBalancoFinanceiroDTO
                    {
                        IdsEmpresas = new System.Collections.Generic.List<int> { empresa.Id },
                        Periodo = new BasicPeriodoDTO { DataInicial = new DateTime(2031, 1, 1), DataFinal = new DateTime(2031, 1, 31) }
                    });
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }

                var banco = balanco.ContasCorrentes.Movimentos.Single();
                // 1000 opening + 300 in − 100 out = 1200; the February 999 is ignored.
                Assert.Equal(new[] { 1000m, 300m, 100m, 1200m }, new[] { banco.SaldoInicial, banco.Entradas, banco.Saidas, banco.SaldoFinal });
                Assert.Equal(1200m, balanco.ContasCorrentes.Sumario.SaldoFinal);
                Assert.Equal(new[] { "TRANSFERÊNCIAS 100" }, balanco.GeracaoDeCaixaPorContaContabil.Grupos[1].Itens.Select(i => i.Nome + " " + i.Valor.ToString("0")));
                // Result equals sales minus transfers: 300 − 100 = 200.
                Assert.Equal(200m, balanco.GeracaoDeCaixaPorContaContabil.Resultado.Valor);
                var receberMov = balanco.ContasAReceber.Movimentos[0];
                Assert.Equal(new[] { 180m, 400m, 50m }, new[] { receberMov.SaldoInicial, receberMov.Entradas, receberMov.Saidas });
                var curto = balanco.ContasAPagar.Movimentos[0];
                var longo = balanco.ContasAPagar.Movimentos[1];
                // Short term ends at 270 + 100 − 40 = 330 and long term at 490 + 1000 − 5 = 1485.
                Assert.Equal(new[] { 270m, 100m, 40m, 490m, 1000m, 5m }, new[] { curto.SaldoInicial, curto.Entradas, curto.Saidas, longo.SaldoInicial, longo.Entradas, longo.Saidas });
                // 330 + 1485 = 1815.
                Assert.Equal(1815m, balanco.ContasAPagar.Sumario.SaldoFinal);
            }
        }

        /// <summary>
        /// Expected: one row per kind of figure with one value per month column, null where nothing
        /// falls in that column, and a running Saldo.
        /// </summary>
        [Fact]
        public void FluxoProjetadoMensalSomaSaldosTitulosEParcelasDeOrdensAindaNaoRecebidasPorMes()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("AnoAgricola", 0);
                var hoje = DateTime.Today;
                // Always day 5 of next month, and mes2 day 5 of the month after; with three
                // columns the asserts put today's month in column 0, mes1 in column 1 and mes2 in
                // column 2.
                var mes1 = new DateTime(hoje.Year, hoje.Month, 1).AddMonths(1).AddDays(4);
                var mes2 = mes1.AddMonths(1);
                var empresa = Empresa(w, "ZZ Projetado");
                w.Parametro("COLUNAS_FLUXO_DE_CAIXA_MENSAL", "3");
                var cc = w.Seed(new ContaCorrenteEntity { IdEmpresa = empresa.Id, Nome = "ZZ Banco", IdBanco = 1, TipoDeConta = "BANCO CONTA MOVIMENTO", Situacao = "ATIVA" });
                // Yesterday's 1000 entry is the bank balance shown in column 0.
                w.Seed(new MovimentacaoFinanceiraEntity { IdContaCorrente = cc.Id, Data = hoje.AddDays(-1), DataVencimento = hoje.AddDays(-1), Natureza = "ENTRADA", Valor = 1000m, Situacao = "N", Origem = "Direta" });
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Cliente", Ativo = true });
                ContaAReceber receber(DateTime vencimento, decimal valor) => w.Seed(new ContaAReceber { IdCliente = cliente.Id, IdEmpresa = empresa.Id, IdMoeda = 1, Origem = "Manual", Tipo = "Titulo", ValorPrincipal = valor, DataEmissao = hoje.AddDays(-30), DataVencimento = vencimento, DataFluxoDeCaixa = vencimento });
                var parcial = receber(mes1, 500m);
                // 500 − 100 received leaves 400 in mes1's column.
                w.Seed(new RecebimentoDeTitulo { IdContaAReceber = parcial.Id, IdMovimentacaoFinanceira = 1, ValorPrincipal = 100m, ValorRecebido = 100m, DataRecebimento = hoje.AddDays(-2) });
                // Already overdue; because ConsiderarContasAReceberVencidas is true its 70 lands
                // in column 0.
                receber(hoje.AddDays(-10), 70m);
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Fornecedor", Ativo = true });
                w.Seed(Conta(empresa.Id, fornecedor.Id, "Titulo", 300m, mes2));
                // Overdue payable; excluded because ConsiderarContasAPagarVencidas is false.
                w.Seed(Conta(empresa.Id, fornecedor.Id, "Titulo", 45m, hoje.AddDays(-3)));
                var ordem = w.Seed(new OrdemDeCompraEntity { IdEmpresa = empresa.Id, IdMoeda = 1, IdFornecedor = fornecedor.Id, DataDeElaboracao = hoje.AddDays(-40) });
                w.Seed(new ParcelaDeOrdemDeCompraEntity { IdOrdemDeCompra = ordem.Id, NumeroParcela = 1, DataVencimento = mes1, Valor = 500m });
                w.Seed(new ParcelaDeOrdemDeCompraEntity { IdOrdemDeCompra = ordem.Id, NumeroParcela = 2, DataVencimento = mes2, Valor = 500m });
                // The asserted figures show 400 of the order's 1000 is no longer projected, taken
                // from the first installment: 500 → 100 in mes1, 500 in mes2.
                Compras.ItemDeOrdem(w, ordem.Id, 1, 10m, 100m, 4m);
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                FluxoDeCaixaDTO fluxo;
                try
                {
                    fluxo = new FluxoDeCaixaProjetadoReader().MontaFluxo(new FiltroDoFluxoDeCaixaProjetadoDTO
                    {
                        Intervalo = "MENSAL", IdsEmpresas = { empresa.Id }, IdsContasCorrentes = { cc.Id }, QualquerUnidadeDeNegocio = true, CriterioVencimento = 1,
                        ConsiderarContasAReceberVencidas = true, ConsiderarContasAPagarVencidas = false, ConsiderarOrdensDeCompra = true
                    });
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }

                // Local helper; Single throws if a row type is missing or repeated.
                decimal?[] valores(string tipo) => fluxo.Itens.Single(i => i.Tipo == tipo).Valores;
                Assert.Equal(new decimal?[] { 1000m, null, null }, valores("SaldoPositivoBanco"));
                Assert.Equal(new decimal?[] { 70m, 400m, null }, valores("TotalContaAReceber"));
                Assert.Equal(new decimal?[] { null, null, 300m }, valores("TotalContaAPagar"));
                Assert.Equal(new decimal?[] { null, 100m, 500m }, valores("TotalOrdemDeCompra"));
                // Running totals: 1000 + 70 = 1070; 1070 + 400 − 100 = 1370; 1370 − 300 − 500 =
                // 570.
                Assert.Equal(new decimal?[] { 1070m, 1370m, 570m }, valores("Saldo"));
            }
        }

        /// <summary>
        /// Expected: values spread into ingressos and desembolsos, nested by parent account then
        /// child account, per month column, with an overall running Saldo.
        /// </summary>
        [Fact]
        public void FluxoLayout2PorContaContabilSomaSaldosMovimentosACompensarEParcelasDeOrdensAReceber()
        {
            using (var w = new Work(fixture))
            {
                var hoje = DateTime.Today;
                var mes1 = new DateTime(hoje.Year, hoje.Month, 1).AddMonths(1).AddDays(4);
                var mes2 = mes1.AddMonths(1);
                var empresa = Empresa(w, "ZZ Layout2");
                w.Parametro("COLUNAS_FLUXO_DE_CAIXA_MENSAL", "3");
                // Local helper: active debit-nature account whose classification and sequence are
                // both "ZZ." plus the name, with reduced code 0.
                ContaContabilEntity conta(string nome, int grau, int? mae) => w.Seed(new ContaContabilEntity { Nome = nome, Classificacao = "ZZ." + nome, SequenciaClassificacao = "ZZ." + nome, CodigoReduzido = 0, Grau = grau, Natureza = "D", Ativa = true, IdContaMae = mae });
                // Results are indexed by parent id then child id, hence banco.IdContaMae.Value and
                // banco.Id in the asserts.
                var banco = conta("ZZ Banco", 2, conta("ZZ Disponivel", 1, null).Id);
                var fornecedores = conta("ZZ Fornecedores", 2, conta("ZZ Passivo", 1, null).Id);
                // Linked to the banco account, so this account's movements are reported under it.
                var cc = w.Seed(new ContaCorrenteEntity { IdEmpresa = empresa.Id, Nome = "ZZ Conta", IdBanco = 1, TipoDeConta = "BANCO CONTA MOVIMENTO", Situacao = "ATIVA", IdContaContabil = banco.Id });
                w.Seed(new PermissaoDeContaCorrenteEntity { IdContaCorrente = cc.Id, IdUsuario = w.Db.IdUsuario });
                void mov(DateTime data, string natureza, decimal valor) => w.Seed(new MovimentacaoFinanceiraEntity { IdContaCorrente = cc.Id, Data = data, DataVencimento = data, Natureza = natureza, Valor = valor, Situacao = "N", Origem = "Direta" });
                mov(hoje.AddDays(-1), "ENTRADA", 1000m);
                mov(mes1, "ENTRADA", 200m);
                mov(mes2, "SAIDA", 50m);
                // The supplier's account is where its open order installments show up as outflows.
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Fornecedor", Ativo = true, IdContaFornecedor = fornecedores.Id });
                var ordem = w.Seed(new OrdemDeCompraEntity { IdEmpresa = empresa.Id, IdMoeda = 1, IdFornecedor = fornecedor.Id, DataDeElaboracao = hoje.AddDays(-40) });
                w.Seed(new ParcelaDeOrdemDeCompraEntity { IdOrdemDeCompra = ordem.Id, NumeroParcela = 1, DataVencimento = mes1, Valor = 500m });
                w.Seed(new ParcelaDeOrdemDeCompraEntity { IdOrdemDeCompra = ordem.Id, NumeroParcela = 2, DataVencimento = mes2, Valor = 500m });
                Compras.ItemDeOrdem(w, ordem.Id, 1, 10m, 100m, 4m);
                // Agricultural year spanning today ±1 year, referenced by the payable and both
                // ledger entries.
                var ano = w.Seed(new AnoAgricolaEntity { AnoFormatado = "ZZ", DataInicial = hoje.AddYears(-1), DataFinal = hoje.AddYears(1) });
                var despesas = conta("ZZ Despesas", 1, null);
                var adubo = conta("ZZ Adubo", 2, despesas.Id);
                var vendas = conta("ZZ Vendas", 2, conta("ZZ Receitas", 1, null).Id);
                var pagar = Conta(empresa.Id, fornecedor.Id, "Titulo", 400m, mes2);
                pagar.IdAnoAgricola = ano.Id;
                // Paying 100 today leaves 300 open, due in mes2.
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = w.Seed(pagar).Id, ValorPrincipal = 100m, ValorPago = 100m, DataPagamento = hoje, FormaPagamento = "Dinheiro" });
                // The 300/100 split over Adubo and Frete drives the proportional 225 asserted for
                // Adubo.
                w.Lanca(new LancamentoContabilBO { IdEmpresa = empresa.Id, IdAnoAgricola = ano.Id, DataReferencia = hoje, Origem = "ContasAPagar", IdOrigem = pagar.Id },
                    Lancamentos.Debito(adubo.Id, 300m), Lancamentos.Debito(conta("ZZ Frete", 2, despesas.Id).Id, 100m), Lancamentos.Credito(fornecedores.Id, 400m));
                // Receivable of 500 due mes1, booked against the sales account below.
                var receber = w.Seed(new ContaAReceber { IdCliente = fornecedor.Id, IdEmpresa = empresa.Id, IdMoeda = 1, Origem = "Manual", Tipo = "Titulo", ValorPrincipal = 500m, DataEmissao = hoje, DataVencimento = mes1, DataFluxoDeCaixa = mes1 });
                w.Lanca(new LancamentoContabilBO { IdEmpresa = empresa.Id, IdAnoAgricola = ano.Id, DataReferencia = hoje, Origem = "ContasAReceber", IdOrigem = receber.Id },
                    Lancamentos.Debito(conta("ZZ Clientes", 2, null).Id, 500m), Lancamentos.Credito(vendas.Id, 500m));
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                FluxoDeCaixaLayout2DTO fluxo;
                try
                {
                    var reader = new FluxoDeCaixaLayout2Reader();
                    var filtro = reader.MontaFiltroDefault();
                    filtro.Intervalo = "MENSAL";
                    // Only the test company and its account stay selected, so other data in the
                    // default filter cannot change the totals.
                    filtro.Empresas.ForEach(e => e.Selected = e.Id == empresa.Id);
                    filtro.Contas.ForEach(c => c.Selected = c.Id == cc.Id);
                    fluxo = reader.MontaFluxo(filtro);
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }

                // Today's 1000 lands in column 0 and mes1's 200 in column 1.
                Assert.Equal(new[] { 1000m, 200m, 0m }, fluxo.Ingressos.Itens[banco.IdContaMae.Value].Itens[banco.Id].Valores);
                Assert.Equal(new[] { 0m, 0m, 50m }, fluxo.Desembolsos.Itens[banco.IdContaMae.Value].Itens[banco.Id].Valores);
                // Open order installments after the 400 deduction: 100 in mes1, 500 in mes2.
                Assert.Equal(new[] { 0m, 100m, 500m }, fluxo.Desembolsos.Itens[fornecedores.IdContaMae.Value].Itens[fornecedores.Id].Valores);
                Assert.Equal(new[] { 0m, 500m, 0m }, fluxo.Ingressos.Itens[vendas.IdContaMae.Value].Itens[vendas.Id].Valores);
                // Open 300 × 300/400 = 225 under Adubo in mes2; by the same ratio the remaining 75
                // goes to Frete.
                Assert.Equal(new[] { 0m, 0m, 225m }, fluxo.Desembolsos.Itens[despesas.Id].Itens[adubo.Id].Valores);
                // 1000; then 1000 + 200 + 500 − 100 = 1600; then 1600 − 50 − 500 − 225 − 75 = 750.
                Assert.Equal(new[] { 1000m, 1600m, 750m }, fluxo.Saldo.Valores);
            }
        }

        /// <summary>
        /// Creates the two advance accounts (codes 99201 and 99202), stores each code in its
        /// parameter, returns their ids and clears the cache so readers pick up the new parameters.
        /// </summary>
        private static void ContasDeAdiantamentosDeClientes(Work w, out int idAdiantamentos, out int idPgtoDespesas)
        {
            ContaContabilEntity conta(int codigo, string parametro)
            {
                w.Parametro(parametro, codigo.ToString());
                return w.Seed(new ContaContabilEntity { CodigoReduzido = codigo, Classificacao = "ZZ." + codigo, SequenciaClassificacao = "ZZ." + codigo, Nome = parametro, Grau = 1, Natureza = "C", Ativa = true });
            }
            idAdiantamentos = conta(99201, "CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES").Id;
            idPgtoDespesas = conta(99202, "CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES_PGTO_DESPESAS").Id;
            DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
        }

        /// <summary>
        /// Seeds one ledger header per entry and one entry on the given account for the given
        /// company and client; the history text is just the nature.
        /// </summary>
        private static void Partida(Work w, int idConta, int idEmpresa, int idCliente, string natureza, decimal valor, DateTime data) =>
            w.Seed(new PartidaContabil { IdContaContabil = idConta, IdEmpresa = idEmpresa, IdClienteFornecedor = idCliente,
                IdLancamento = w.Seed(new LancamentoContabilEntity { IdEmpresa = idEmpresa, DataReferencia = data, DataEHoraAtualizacao = data }).Id, Natureza = natureza, Valor = valor, DataReferencia = data, Historico = natureza });

        /// <summary>
        /// Expected: per company-client pair, credits minus debits on both advance accounts up to
        /// the reference date, with zero balances left out.
        /// </summary>
        [Fact]
        public void AdiantamentosDeClientesSomaCreditosMenosDebitosDasDuasContasAteADataPorEmpresaECliente()
        {
            using (var w = new Work(fixture))
            {
                ContasDeAdiantamentosDeClientes(w, out var adiantamentos, out var pgtoDespesas);
                Partida(w, adiantamentos, 900001, 900011, "CREDITO", 1000m, new DateTime(2031, 1, 5));
                Partida(w, adiantamentos, 900001, 900011, "DEBITO", 300m, new DateTime(2031, 2, 5));
                Partida(w, pgtoDespesas, 900001, 900011, "CREDITO", 40m, new DateTime(2031, 2, 6));
                // Dated after 28/02, so excluded: 1000 − 300 + 40 = 740.
                Partida(w, adiantamentos, 900001, 900011, "CREDITO", 50m, new DateTime(2031, 3, 1));
                // These 80 and the matching 80 debit net to zero, so client 900012 gets no row.
                Partida(w, pgtoDespesas, 900001, 900012, "CREDITO", 80m, new DateTime(2031, 1, 5));
                Partida(w, pgtoDespesas, 900001, 900012, "DEBITO", 80m, new DateTime(2031, 1, 6));
                Partida(w, adiantamentos, 900002, 900011, "CREDITO", 20m, new DateTime(2031, 1, 5));
                try
                {
                    var itens = new AdiantamentosDeClientesReader().ListaAdiantamentos(new FiltroDeAdiantamentosDeClientesDTO { DataDeReferencia = new DateTime(2031, 2, 28) }).Itens;
                    // Keys are company-client ids joined by a hyphen; the strings are sorted so
                    // the comparison does not depend on reader order.
                    Assert.Equal(new[] { "900001-900011 740", "900002-900011 20" }, itens.Select(i => i.ChaveEmpresaCliente + " " + i.Saldo.ToString("0")).OrderBy(t => t));
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }

        /// <summary>
        /// Expected: with the parameter set to "S", a client's advance balance is subtracted from
        /// that client's receivable rows.
        /// </summary>
        [Fact]
        public void FluxoProjetadoAbateOAdiantamentoDoClienteDasSuasContasAReceberQuandoOParametroPede()
        {
            using (var w = new Work(fixture))
            {
                var mes1 = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1).AddDays(4);
                var empresa = Empresa(w, "ZZ Adiantamentos");
                w.Parametro("COLUNAS_FLUXO_DE_CAIXA_MENSAL", "2");
                // Set to "S"; this is the switch that turns on the deduction.
                w.Parametro("CONSIDERAR_ADIANTAMENTOS_A_FORNECEDORES_NO_FLUXO", "S");
                ContasDeAdiantamentosDeClientes(w, out var adiantamentos, out _);
                var comAdiantamento = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Com adiantamento", Ativo = true });
                var semAdiantamento = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Sem adiantamento", Ativo = true });
                // 150 credited five days ago goes on the advances account for the first client
                // only.
                Partida(w, adiantamentos, empresa.Id, comAdiantamento.Id, "CREDITO", 150m, DateTime.Today.AddDays(-5));
                foreach (var cliente in new[] { comAdiantamento, semAdiantamento })
                    w.Seed(new ContaAReceber { IdCliente = cliente.Id, IdEmpresa = empresa.Id, IdMoeda = 1, Origem = "Manual", Tipo = "Titulo", ValorPrincipal = 400m, DataEmissao = DateTime.Today, DataVencimento = mes1, DataFluxoDeCaixa = mes1 });
                FluxoDeCaixaDTO fluxo;
                try
                {
                    fluxo = new FluxoDeCaixaProjetadoReader().MontaFluxo(new FiltroDoFluxoDeCaixaProjetadoDTO { Intervalo = "MENSAL", IdsEmpresas = { empresa.Id }, QualquerUnidadeDeNegocio = true, CriterioVencimento = 1 });
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }

                var contas = fluxo.Itens.Where(i => i.Tipo == "ContaAReceber").ToList();
                // Both 400 receivables fall in column 1 (mes1); the client with an advance shows
                // 400 − 150 = 250. Descriptions are matched in upper case.
                Assert.Equal(250m, contas.Single(i => i.Descricao.StartsWith("ZZ COM")).Valores[1]);
                // The client without an advance keeps the full 400, so the deduction is per
                // client.
                Assert.Equal(400m, contas.Single(i => i.Descricao.StartsWith("ZZ SEM")).Valores[1]);
            }
        }
}
}
