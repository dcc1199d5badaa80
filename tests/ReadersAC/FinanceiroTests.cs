/*
 * Tests a set of financial read models against rows seeded in the shared database. The areas are
 * cheques, bills to pay and to receive, budget appropriations, IRPF and ledger accounts, cost
 * centres, financing categories, authorisations for late entries, customer advances, and the
 * makeup of budget accounts. Each test seeds rows through a Work instance, calls one or more
 * readers, and checks filtering, ordering and derived amounts against numbers worked out from the
 * seed. Most seeds use IDs from 900001 upward or names starting with "ZZ", and the assertions
 * filter on these so rows already in the table do not affect them. Tests that change accounts or
 * parameters clear the database cache before reading and again in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataAccess.Repository;
using Xunit;

namespace Tests.ReadersAC
{
    /// <summary>Readers A to C of the financial side: cheques, bills to pay, budget appropriations, IRPF accounts, financing categories.</summary>
    [Collection("Database")]
    public class FinanceiroTests
    {
        /// <summary>
        /// Shared database fixture that xUnit hands to every class in the "Database" collection.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public FinanceiroTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ChequesAEmitirDaContaPorData()
        {
            using (var w = new Work(fixture))
            {
                // Seeded before cheque A but dated a day later. The expected order A, B shows the
                // list is sorted by date, not by insert order.
                w.Seed(new ChequeAEmitirEntity { IdContaCorrente = 900001, Data = new DateTime(2024, 5, 2), NomeDoFavorecido = "B", Valor = 20 });
                var a = w.Seed(new ChequeAEmitirEntity { IdContaCorrente = 900001, Data = new DateTime(2024, 5, 1), NomeDoFavorecido = "A", Valor = 10 });
                // Belongs to another account, so it must not appear in the list for 900001.
                w.Seed(new ChequeAEmitirEntity { IdContaCorrente = 900002, Data = new DateTime(2024, 5, 1), NomeDoFavorecido = "C", Valor = 30 });
                var lista = new ChequesAEmitirReader().ListaChequesAEmitir(900001);
                Assert.Equal(new[] { "A", "B" }, lista.Select(c => c.NomeDoFavorecido));
                Assert.Equal(10, new ChequesAEmitirReader().ConsultaChequeAEmitir(a.Id).Valor);
            }
        }

        [Fact]
        public void ChequesDaSequenciaPorNumeroEIntervaloNaoEmitido()
        {
            using (var w = new Work(fixture))
            {
                // A sequence numbered 1 to 6. Number 5 is never seeded, and only number 1 is
                // issued, with value 50 on Feb 1.
                var seq = w.Seed(new SequenciaDeChequesEntity { IdContaCorrente = 900003, DataDeRegistro = new DateTime(2024, 1, 1), NumeroInicial = 1, NumeroFinal = 6 });
                foreach (var n in new[] { 1, 2, 3, 4, 6 })
                    w.Seed(new ChequeEntity { IdSequencia = seq.Id, Numero = n, Situacao = n == 1 ? "Emitido" : "Não emitido", Valor = n == 1 ? 50 : (decimal?)null, DataDeEmissao = n == 1 ? new DateTime(2024, 2, 1) : (DateTime?)null });
                // Asks for numbers 2 through 4 with no date bounds.
                var cheques = new ChequesReader().ListaCheques(900003, 2, 4, null, null).Cheques;
                Assert.Equal(new[] { 2, 3, 4 }, cheques.Select(c => c.Numero));
                // With both number bounds at 0, the date filter from Jan 15 returns only cheque 1,
                // the one with an issue date (Feb 1).
                Assert.Equal(50, new ChequesReader().ListaCheques(900003, 0, 0, new DateTime(2024, 1, 15), null).Cheques.Single().Valor);
                // The expected free range is 2 to 4. It ends before the missing number 5, even
                // though number 6 is also not issued.
                var livres = new ChequesReader().ConsultaNumerosDosChequesNaoEmitidos(900003);
                Assert.Equal(2, livres.Primeiro);
                Assert.Equal(4, livres.Ultimo);
            }
        }

        [Fact]
        public void ContaAPagarPelaOrigemComAcrescimosEDescontos()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("AnoAgricola", 1, "ClienteFornecedor", 1, "Empresa", 1);
                // Both bills are for 100, with a discount of 3. Only the late fee differs between
                // them.
                Func<int, decimal, Domain.entity.ContaAPagar> conta = (idOrigem, multa) => w.Seed(new Domain.entity.ContaAPagar
                {
                    Origem = "Tributo Sobre Folha", IdOrigem = idOrigem, IdEmpresa = 1, IdFornecedor = 1, IdMoeda = 1, IdAnoAgricola = 1, NumeroDocumento = "D" + idOrigem,
                    DataEmissao = new DateTime(2024, 1, 1), DataVencimento = new DateTime(2024, 2, 1), DataFluxoDeCaixa = new DateTime(2024, 2, 1),
                    Valor = 100, ValorPrincipal = 100, ValorDaMulta = multa, ValorDosDescontos = 3
                });
                // Bill b has fee 10 − discount 3 = 7 in additions and discounts, so its total is
                // 100 + 7 = 107.
                var a = conta(900001, 0); var b = conta(900002, 10);
                // Finds the bill by its origin name and origin ID, so bill a, from the same
                // origin, must not match.
                var dto = new ContaAPagarReader().ConsultaContaAPagarDaOrigem("Tributo Sobre Folha", 900002);
                Assert.Equal(b.Id, dto.Id);
                Assert.Equal(7, dto.ValorAcrescimosEDescontos);
                Assert.Equal(107, dto.ValorTotal);
                Assert.Equal("D900001", new ContaAPagarReader().ConsultaContaAPagar(a.Id).NumeroDocumento);
                // With no payments yet, the last payment date comes back null.
                Assert.Null(new ContaAPagarReader().ConsultaContaAPagar(a.Id).DataDoUltimoPagamento);
                // the title's payments, saved as the payment job saves them
                void paga(DateTime dia, decimal principal, decimal pago) => new PagamentoDeTituloRepository().SalvaPagamento(new Domain.Financeiro.PagamentoDeTituloBO { IdContaAPagar = b.Id, DataPagamento = dia, FormaPagamento = "Transferência", ValorPrincipal = principal, ValorPago = pago });
                // Two partial payments: principal 60 + 40 = 100 and amount paid 64 + 43 = 107. The
                // later date, Feb 9, becomes the last payment date.
                paga(new DateTime(2024, 2, 1), 60, 64);
                paga(new DateTime(2024, 2, 9), 40, 43);
                // Submits the test context's pending changes before the reader queries.
                w.Db.SubmitChanges();
                var quitada = new ContaAPagarReader().ConsultaContaAPagar(b.Id);
                Assert.Equal(100, quitada.ValorPrincipalPago);
                Assert.Equal(107, quitada.ValorTotalPago);
                Assert.Equal(new DateTime(2024, 2, 9), quitada.DataDoUltimoPagamento);
            }
        }

        [Fact]
        public void ApropriacaoDoBudgetSomaOsItensDaOrigem()
        {
            using (var w = new Work(fixture))
            {
                var caixa = w.Seed(new ContaCorrenteEntity { IdEmpresa = 1, Nome = "ZZ Caixa", IdBanco = 1, TipoDeConta = "Caixa", Situacao = "Ativa" });
                // Each call makes a new outgoing movement of 1000 described "Adubo" on the same
                // cash account.
                Func<MovimentacaoFinanceiraEntity> mov = () => w.Movimento(caixa, "SAIDA", new DateTime(2024, 1, 1), 1000, "Adubo");
                Action<MovimentacaoFinanceiraEntity, string, decimal, decimal> item = (m, nome, perc, valor) => w.Apropria(m, w.Seed(new ContaDoBudgetEntity { Nome = nome, Ordem = "9", Grau = 1, Natureza = "D" }).Id, valor, perc);
                var adubo = mov(); var outra = mov();
                // Splits the first movement 60/40 across two new budget accounts. The second
                // movement gets a third account, which must not show up in the first movement's
                // query.
                item(adubo, "Conta 1", 60, 600); item(adubo, "Conta 2", 40, 400); item(outra, "Conta 3", 100, 50);
                var dto = new ApropriacaoDoBudgetReader().ConsultaApropriacao("Movimentação Financeira", adubo.Id);
                // Value and description come from the movement itself, not from the sum of its
                // items.
                Assert.Equal((1000m, "Adubo"), (dto.Valor, dto.Descricao));
                // Sorted before comparing, so the item order returned is not part of the check.
                Assert.Equal(new[] { "Conta 1", "Conta 2" }, dto.Itens.Select(i => i.NomeDaConta).OrderBy(n => n));
                // An origin ID with no movement gives null rather than an empty result.
                Assert.Null(new ApropriacaoDoBudgetReader().ConsultaApropriacao("Movimentação Financeira", -1));
            }
        }

        [Fact]
        public void ContasIRPFPorClassificacaoEPeloCodigoReduzido()
        {
            using (var w = new Work(fixture))
            {
                // Seeded in reverse order: ZZ.2 first, then ZZ.1.
                w.Seed(new ContaIRPFEntity { CodigoReduzido = 90002, Classificacao = "ZZ.2", SequenciaClassificacao = "ZZ.2", Nome = "Despesas", Natureza = "D", Grau = 1, Ativa = true });
                w.Seed(new ContaIRPFEntity { CodigoReduzido = 90001, Classificacao = "ZZ.1", SequenciaClassificacao = "ZZ.1", Nome = "Receitas", Natureza = "C", Grau = 1, Ativa = true });
                // The list comes back in classification order, so Receitas (ZZ.1) comes before
                // Despesas (ZZ.2).
                Assert.Equal(new[] { "Receitas", "Despesas" }, new ContaIRPFReader().ListaContas().Where(c => c.Classificacao.StartsWith("ZZ")).Select(c => c.Nome));
                Assert.Equal("ZZ.2", new ContaIRPFReader().ConsultaContaPeloCodigoReduzido(90002).Classificacao);
                // Reduced code 0 is rejected with a plain Exception and this message.
                Assert.Equal("Código reduzido inválido!", Assert.Throws<Exception>(() => new ContaIRPFReader().ConsultaContaPeloCodigoReduzido(0)).Message);
            }
        }

        [Fact]
        public void CategoriasDeFinanciamentoEAutorizacaoForaDoPrazo()
        {
            using (var w = new Work(fixture))
            {
                // Two new categories, found by their "ZZ" prefix so existing categories do not
                // change the count.
                w.Seed(new CategoriaDeFinanciamentoEntity { Nome = "ZZ Custeio", IsAtiva = true });
                var inv = w.Seed(new CategoriaDeFinanciamentoEntity { Nome = "ZZ Investimento", IsAtiva = true });
                Assert.Equal(2, new CategoriaDeFinanciamentoReader().ListaCategorias().Count(c => c.Nome.StartsWith("ZZ")));
                Assert.Equal("ZZ Investimento", new CategoriaDeFinanciamentoReader().ConsultaCategoria(inv.Id).Nome);

                var aut = w.Seed(new AutorizacaoDeLancamentoForaDoPrazoEntity
                {
                    Uid = Guid.NewGuid(), IdUsuario = 1, IdUsuarioCriador = 1, Motivo = "Fechamento", DataEHoraDaCriacao = new DateTime(2024, 3, 1),
                    DataDeReferenciaInicial = new DateTime(2024, 1, 1), DataDeReferenciaFinal = new DateTime(2024, 1, 31),
                    DataDeVigenciaInicial = new DateTime(2024, 3, 1), DataDeVigenciaFinal = new DateTime(2024, 3, 5)
                });
                // The reader puts the two start/end date pairs into period objects for reference
                // and validity.
                var dto = new AutorizacaoDeLancamentoForaDoPrazReader().ConsultaAutorizacao(aut.Id);
                Assert.Equal("Fechamento", dto.Motivo);
                Assert.Equal(new DateTime(2024, 1, 31), dto.PeriodoDeReferencia.DataFinal);
                Assert.Equal(new DateTime(2024, 3, 5), dto.PeriodoDeVigencia.DataFinal);
            }
        }

        [Fact]
        public void ContasAReceberPorClienteVencidasEAVencerNaData()
        {
            using (var w = new Work(fixture))
            {
                var bia = w.Seed(new ClienteFornecedorEntity { Nome = "Bia", IsCliente = true, Ativo = true });
                var ari = w.Seed(new ClienteFornecedorEntity { Nome = "Ari", IsCliente = true, Ativo = true });
                // Every bill belongs to company 900001, and the filter below selects that company.
                Func<int, decimal, DateTime, Domain.entity.ContaAReceber> titulo = (cliente, valor, vencimento) => w.Seed(new Domain.entity.ContaAReceber
                {
                    IdEmpresa = 900001, IdCliente = cliente, IdMoeda = 1, IdAnoAgricola = 1, IdContaCorrente = 1, ValorPrincipal = valor,
                    DataEmissao = new DateTime(2024, 1, 1), DataVencimento = vencimento, DataFluxoDeCaixa = vencimento
                });
                // Bia owes 100 due Feb 1 and 50 due Apr 1. Ari, on the next line, owes 80 due Feb
                // 1.
                var t1 = titulo(bia.Id, 100, new DateTime(2024, 2, 1)); titulo(bia.Id, 50, new DateTime(2024, 4, 1));
                var t3 = titulo(ari.Id, 80, new DateTime(2024, 2, 1));
                // Bia pays 30 on Feb 1 and the other 70 on Jun 1. Ari pays all 80 on Feb 5.
                w.Seed(new Domain.entity.RecebimentoDeTitulo { IdContaAReceber = t1.Id, DataRecebimento = new DateTime(2024, 2, 1), ValorPrincipal = 30, ValorRecebido = 30 });
                w.Seed(new Domain.entity.RecebimentoDeTitulo { IdContaAReceber = t3.Id, DataRecebimento = new DateTime(2024, 2, 5), ValorPrincipal = 80, ValorRecebido = 80 });
                w.Seed(new Domain.entity.RecebimentoDeTitulo { IdContaAReceber = t1.Id, DataRecebimento = new DateTime(2024, 6, 1), ValorPrincipal = 70, ValorRecebido = 70 });
                var filtro = new DataTransfer.DTO.FiltroDeContasAReceberPorClienteDTO { IdsEmpresas = new List<int> { 900001 }, DataDeReferencia = new DateTime(2024, 3, 1) };
                // At Mar 1 Bia's overdue amount is 100 − 30 = 70, since the June receipt comes
                // later. Her 50 due in April is still to fall due. Ari paid in full on Feb 5, so
                // Ari drops out and Bia's 120 is the whole total.
                var dto = new ContasAReceberPorClienteReader().Lista(filtro);
                var item = dto.Itens.Single();
                Assert.Equal("Bia", item.NomeDoCliente);
                Assert.Equal(70, item.ValorVencido);
                Assert.Equal(50, item.ValorAVencer);
                Assert.Equal(120, dto.ValorTotal);
                // At Feb 3 Ari's Feb 5 receipt has not happened yet, so both clients are listed,
                // in alphabetical order.
                filtro.DataDeReferencia = new DateTime(2024, 2, 3);
                Assert.Equal(new[] { "Ari", "Bia" }, new ContasAReceberPorClienteReader().Lista(filtro).Itens.Select(i => i.NomeDoCliente));
            }
        }

        [Fact]
        public void ContasAReceberPorOrigemComOQueFoiRecebido()
        {
            using (var w = new Work(fixture))
            {
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Cliente", IsCliente = true, Ativo = true });
                // Only "Fatura" bills get an origin ID (77); the other origins get none.
                Func<string, string, decimal, Domain.entity.ContaAReceber> titulo = (origem, obs, valor) => w.Seed(new Domain.entity.ContaAReceber
                {
                    IdEmpresa = 900003, IdCliente = cliente.Id, IdMoeda = 1, IdAnoAgricola = 1, IdContaCorrente = 1, ValorPrincipal = valor, Origem = origem, IdOrigem = origem == "Fatura" ? 77 : (int?)null,
                    Observacoes = obs, DataEmissao = new DateTime(2024, 1, 1), DataVencimento = new DateTime(2024, 2, 1), DataFluxoDeCaixa = new DateTime(2024, 2, 1)
                });
                // The paid-off bill of 10 is received in full below, so the open-only filter
                // leaves it out.
                var fatura = titulo("Fatura", null, 100); titulo("Importação", "Saldo de 2019", 40); var quitado = titulo("Fatura", null, 10);
                w.Seed(new Domain.entity.RecebimentoDeTitulo { IdContaAReceber = fatura.Id, DataRecebimento = new DateTime(2024, 2, 1), ValorPrincipal = 25, ValorRecebido = 25 });
                w.Seed(new Domain.entity.RecebimentoDeTitulo { IdContaAReceber = fatura.Id, DataRecebimento = new DateTime(2024, 2, 9), ValorPrincipal = 15, ValorRecebido = 15 });
                w.Seed(new Domain.entity.RecebimentoDeTitulo { IdContaAReceber = quitado.Id, DataRecebimento = new DateTime(2024, 2, 9), ValorPrincipal = 10, ValorRecebido = 10 });
                var filtro = new DataTransfer.DTO.FiltroDeContasAReceberPorOrigemDTO { IdsEmpresas = new List<int> { 900003 }, IsSomenteEmAberto = true };
                var dto = new ContasAReceberPorOrigemReader().Lista(filtro);
                // The imported bill is listed under its notes, "Saldo de 2019", rather than its
                // origin name.
                Assert.Equal(new[] { "Fatura", "Saldo de 2019" }, dto.Itens.Select(i => i.Origem));
                // Fatura: 100 − 25 − 15 = 60, last received on Feb 9. The report balance is 60 +
                // the imported 40 = 100.
                Assert.Equal(60, dto.Itens[0].Saldo);
                Assert.Equal(new DateTime(2024, 2, 9), dto.Itens[0].DataDoUltimoRecebimento);
                Assert.Equal(100, dto.Saldo);
            }
        }

        [Fact]
        public void AutorizacoesForaDoPrazoFiltradasPorUsuarioEVigencia()
        {
            using (var w = new Work(fixture))
            {
                // Ana gets the authorisations. The manager creates every one of them, and one is
                // also issued to the manager.
                var ana = w.Seed(new UsuarioEntity { Nome = "ZZ Ana", Senha = "x", Ativo = true, IdPerfil = 1 });
                var gestor = w.Seed(new UsuarioEntity { Nome = "ZZ Gestor", Senha = "x", Ativo = true, IdPerfil = 1 });
                // Each authorisation's validity starts on its creation date and lasts five days.
                // Its reason is "M" followed by the day of the month, so the assertions can tell
                // them apart.
                Func<int, DateTime, DateTime?, AutorizacaoDeLancamentoForaDoPrazoEntity> autorizacao = (usuario, criacao, cancelamento) => w.Seed(new AutorizacaoDeLancamentoForaDoPrazoEntity
                {
                    Uid = Guid.NewGuid(), IdUsuario = usuario, IdUsuarioCriador = gestor.Id, Motivo = "M" + criacao.Day, DataEHoraDaCriacao = criacao, DataEHoraDoCancelamento = cancelamento,
                    DataDeReferenciaInicial = new DateTime(2024, 1, 1), DataDeReferenciaFinal = new DateTime(2024, 1, 31),
                    DataDeVigenciaInicial = criacao, DataDeVigenciaFinal = criacao.AddDays(5)
                });
                // Ana: valid from Mar 1, and valid from Mar 10 but cancelled on Mar 11.
                autorizacao(ana.Id, new DateTime(2024, 3, 1), null); autorizacao(ana.Id, new DateTime(2024, 3, 10), new DateTime(2024, 3, 11));
                // The manager's Mar 5 authorisation is dropped by the user filter. Ana's June one
                // falls outside the March validity filter.
                autorizacao(gestor.Id, new DateTime(2024, 3, 5), null); autorizacao(ana.Id, new DateTime(2024, 6, 1), null);
                var filtro = new DataTransfer.DTO.FiltroDeAutorizacoesDeLancamentoForaDoPrazoDTO
                {
                    IsFiltrarUsuarios = true, IdsUsuarios = new List<int> { ana.Id },
                    IsFiltrarPeriodoDeVigencia = true, PeriodoDeVigencia = new DataTransfer.DTO.PeriodoDTO(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31))
                };
                var lista = new AutorizacoesDeLancamentoForaDoPrazoReader().ListaAutorizacoes(filtro).Autorizacoes;
                // The most recently created comes first: Mar 10, then Mar 1.
                Assert.Equal(new[] { "M10", "M1" }, lista.Select(a => a.Motivo));
                // The cancelled one is "Cancelada". The Mar 1 one, whose validity ended on Mar 6,
                // is "Expirada".
                Assert.Equal(new[] { "Cancelada", "Expirada" }, lista.Select(a => a.Situacao));
                Assert.All(lista, a => Assert.Equal("ZZ Gestor", a.NomeDoUsuarioCriador));
            }
        }

        [Fact]
        public void ContasContabeisFrequentesDasMovimentacoesFinanceiras()
        {
            using (var w = new Work(fixture))
            {
                // Every account gets reduced code 0 and a "ZZ." classification, which the
                // assertions filter on.
                Func<string, ContaContabilEntity> conta = nome => w.Seed(new ContaContabilEntity { CodigoReduzido = 0, Classificacao = "ZZ." + nome, SequenciaClassificacao = "ZZ." + nome, Nome = nome, Grau = 1, Natureza = "D", Ativa = true });
                var tarifa = conta("Tarifas"); var adubo = conta("Adubos"); var juros = conta("Juros");
                Action<string, int, DateTime> lancamento = (origem, idConta, data) =>
                {
                    var l = w.Seed(new LancamentoContabilEntity { IdEmpresa = 1, IdAnoAgricola = 1, DataReferencia = data, Origem = origem, Valor = 10, DataEHoraAtualizacao = data });
                    w.Seed(new Domain.entity.PartidaContabil { IdLancamento = l.Id, IdContaContabil = idConta, IdEmpresa = 1, Natureza = "D", Valor = 10, DataReferencia = data });
                };
                // Tarifas is used twice today from financial movements.
                lancamento("Movimentação Financeira", tarifa.Id, DateTime.Today); lancamento("Movimentação Financeira", tarifa.Id, DateTime.Today);
                // Adubos is used once from an invoice. Juros is used from a financial movement,
                // but two years ago.
                lancamento("Nota Fiscal", adubo.Id, DateTime.Today); lancamento("Movimentação Financeira", juros.Id, DateTime.Today.AddYears(-2));
                var frequentes = new ContaContabilReader().ListaContasFrequentes("D", DataTransfer.DTO.OrigemDoLancamento.MovimentacaoFinanceira);
                // Among the ZZ accounts, only Tarifas counts as frequent for financial movements.
                // Adubos comes from another origin and Juros is too old.
                Assert.Equal(new[] { "Tarifas" }, frequentes.Where(c => c.Classificacao.StartsWith("ZZ")).Select(c => c.Nome));
                // The origin can also be given as a plain string, here the invoice origin, which
                // includes Adubos.
                Assert.Contains(new ContaContabilReader().ListaContasFrequentes("D", "NotaFiscal"), c => c.Id == adubo.Id);
                Assert.Equal("ZZ.Juros", new ContaContabilReader().ConsultaConta(juros.Id).Classificacao);
            }
        }

        [Fact]
        public void CentrosDeCustosPorSituacaoETipo()
        {
            using (var w = new Work(fixture))
            {
                var sede = w.Seed(new UnidadeDeNegocioEntity { Nome = "ZZ Sede", Ativa = true });
                // Every centre belongs to the new unit, so the results are narrowed to that unit.
                Action<string, bool, string> centro = (nome, ativo, tipo) => w.Seed(new Domain.entity.CentroDeCusto { Nome = nome, Ativo = ativo, Tipo = tipo, IdUnidade = sede.Id, Origem = "Lavoura", IdOrigem = 900001 });
                centro("ZZ Soja", true, "Produtivo"); centro("ZZ Oficina", true, "Não Produtivo"); centro("ZZ Milho velho", false, "Produtivo");
                // Takes active and inactive centres alike, but only productive ones, so the
                // workshop ("Não Produtivo") drops out.
                var filtro = new DataTransfer.DTO.FiltroSelecaoDeCentrosDeCustosDTO { IsIncluirAtivos = true, IsIncluirInativos = true, IsIncluirProdutivos = true, IsIncluirNaoProdutivos = false };
                var nomes = new CentrosDeCustosReader().ListaCentrosDeCustos(filtro).Where(c => c.IdUnidade == sede.Id).Select(c => c.Nome);
                // The inactive Milho velho is kept and the results come back in alphabetical
                // order.
                Assert.Equal(new[] { "ZZ Milho velho", "ZZ Soja" }, nomes);
                // Active only: Soja and Oficina.
                Assert.Equal(2, new CentrosDeCustosReader().ListaCentrosDeCustosAtivos().Count(c => c.IdUnidade == sede.Id));
                // Each centre from the Lavoura origin carries its unit's name.
                Assert.All(new CentrosDeCustosReader().ListaCentrosDeCustosDaOrigem("Lavoura").Where(c => c.IdUnidade == sede.Id), c => Assert.Equal("ZZ Sede", c.NomeDaUnidade));
            }
        }

        [Fact]
        public void ApropriacoesDoBudgetDasMovimentacoesRepartidasPorConta()
        {
            using (var w = new Work(fixture))
            {
                var cc = w.Seed(new ContaCorrenteEntity { IdEmpresa = 900001, Nome = "ZZ Caixa", IdBanco = 1, TipoDeConta = "Caixa", Situacao = "Ativa" });
                Func<string, decimal, int?, MovimentacaoFinanceiraEntity> movimentacao = (natureza, valor, transferencia) => w.Seed(new MovimentacaoFinanceiraEntity
                {
                    IdContaCorrente = cc.Id, Data = new DateTime(2024, 3, 1), DataVencimento = new DateTime(2024, 3, 1), Valor = valor, Natureza = natureza, Descricao = natureza,
                    IdAnoAgricola = 1, IdClienteFornecedor = 1, IdOperacao = 1, IdTransferencia = transferencia, Situacao = "Conciliada", Origem = "Manual"
                });
                // An incoming 100, an outgoing 300, and an outgoing 999 tied to a transfer. The
                // expected outgoing total is 300, so the transfer is left out.
                movimentacao("ENTRADA", 100, null); var saida = movimentacao("SAIDA", 300, null); movimentacao("SAIDA", 999, 900001);
                var adubo = w.Seed(new ContaDoBudgetEntity { Nome = "Adubo", Grau = 1, Natureza = "D", Ordem = "1" });
                var frete = w.Seed(new ContaDoBudgetEntity { Nome = "Frete", Grau = 1, Natureza = "D", Ordem = "2" });
                // Splits the 300 outgoing movement into 200 for Adubo and 100 for Frete.
                w.Seed(new ApropriacaoDoBudgetEntity { IdContaDoBudget = adubo.Id, Origem = "Movimentação Financeira", IdOrigem = saida.Id, Percentagem = 66.67m, Valor = 200 });
                w.Seed(new ApropriacaoDoBudgetEntity { IdContaDoBudget = frete.Id, Origem = "Movimentação Financeira", IdOrigem = saida.Id, Percentagem = 33.33m, Valor = 100 });
                var filtro = new DataTransfer.DTO.FiltroDeApropriacoesDoBudgetDTO { IsFiltrarContasCorrentes = true, IdsContasCorrentes = new List<int> { cc.Id } };
                var dto = new ApropriacoesDoBudgetReader().Lista(filtro);
                // The first row has no budget account; it stands beside the split rows for Adubo
                // and Frete.
                Assert.Equal(new[] { null, "Adubo", "Frete" }, dto.Itens.Select(i => i.NomeDaContaDoBudget));
                Assert.Equal(300, dto.TotalDeSaidas);
                // 100 has no appropriation, which matches the unsplit incoming movement.
                Assert.Equal(100, dto.TotalNaoApropriado);
                // Narrowing the filter to the Frete account leaves only its 100 share.
                filtro.IsFiltrarContas = true; filtro.IdsContas = new List<int> { frete.Id };
                Assert.Equal(100, new ApropriacoesDoBudgetReader().Lista(filtro).Itens.Single().Valor);
            }
        }

        [Fact]
        public void ComposicaoDaContaDeOrcamentoComGruposEItens()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    var conta = w.Seed(new ContaContabilEntity { CodigoReduzido = 0, Classificacao = "ZZ.9", SequenciaClassificacao = "ZZ.9", Nome = "Fertilizantes", Grau = 1, Natureza = "D", Ativa = true });
                    // Clears the cache after the account is created so the reader finds it.
                    DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                    var kg = w.Seed(new UnidadeDeMedidaEntity { Abreviatura = "kg", Multiplo = 1 });
                    // Only the first group points to the budget account. The second group has no
                    // budget account and is expected among the available groups.
                    var alocado = w.Seed(new GrupoDeEstoqueEntity { Nome = "ZZ Adubos", Ativo = true, IdContaContabil = 1, IdContaOrcamento = conta.Id });
                    var livre = w.Seed(new GrupoDeEstoqueEntity { Nome = "ZZ Pecas", Ativo = true, IdContaContabil = 1 });
                    Action<string, int> item = (nome, grupo) => w.Seed(new ItemDeEstoqueEntity { Nome = nome, Ativo = true, IdGrupo = grupo, IdUnidade = kg.Id, IdTipo = 1 });
                    item("Ureia", alocado.Id); item("MAP", alocado.Id); item("Filtro", livre.Id);
                    // The expected version ID is positive, so the reader returns a budget version
                    // for these arguments.
                    var dto = new ComposicaoDeContaDeOrcamentoReader().ConsultaComposicao(conta.Id, 900001, "VERÃO");
                    Assert.Equal("Fertilizantes", dto.NomeDaContaContabil);
                    Assert.True(dto.IdVersaoDeOrcamento > 0);
                    // The allocated group's items come back in alphabetical order.
                    Assert.Equal(new[] { "MAP", "Ureia" }, dto.GruposAlocados.Single().Itens.Select(i => i.Nome));
                    // The item in the available group carries its unit's abbreviation.
                    Assert.Equal("kg", dto.GruposDisponiveis.Single(g => g.IdGrupo == livre.Id).Itens.Single().AbreviaturaDaUnidade);
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }

        [Fact]
        public void AdiantamentosDoClienteComSaldoInicialESaldos()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    var conta = w.Seed(new ContaContabilEntity { CodigoReduzido = 99001, Classificacao = "ZZ.2", SequenciaClassificacao = "ZZ.2", Nome = "Adiantamentos de clientes", Grau = 1, Natureza = "C", Ativa = true });
                    // The parameter names the advances account by its reduced code, 99001, which
                    // matches the account seeded above.
                    w.Parametro("CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES", "99001");
                    // Clears the cache after the parameter and account are set so the reader picks
                    // up both.
                    DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                    var lancamento = w.Seed(new LancamentoContabilEntity { IdEmpresa = 900001, DataReferencia = new DateTime(2024, 1, 5), DataEHoraAtualizacao = new DateTime(2024, 1, 5) });
                    Action<string, decimal, DateTime> partida = (natureza, valor, data) => w.Seed(new Domain.entity.PartidaContabil
                    {
                        IdContaContabil = conta.Id, IdEmpresa = 900001, IdClienteFornecedor = 900002, IdLancamento = lancamento.Id, Natureza = natureza, Valor = valor, DataReferencia = data, Historico = natureza
                    });
                    // January credit 1000, February debit 300, February credit 50, all for client
                    // 900002.
                    partida("CREDITO", 1000, new DateTime(2024, 1, 5)); partida("DEBITO", 300, new DateTime(2024, 2, 5)); partida("CREDITO", 50, new DateTime(2024, 2, 20));
                    // The filter asks for February only, so the January credit becomes the opening
                    // balance.
                    var filtro = new DataTransfer.DTO.FiltroDeAdiantamentosDeClienteDTO { IdEmpresa = 900001, IdCliente = 900002, IsFiltrarPeriodo = true, Periodo = new DataTransfer.DTO.PeriodoDTO(new DateTime(2024, 2, 1), new DateTime(2024, 2, 28)) };
                    var itens = new AdiantamentosDeClienteReader().ListaAdiantamentos(filtro).Itens;
                    // The description of each entry comes from its history text, which here is the
                    // same as its nature.
                    Assert.Equal(new[] { "SALDO INICIAL", "DEBITO", "CREDITO" }, itens.Select(i => i.Descricao));
                    // Credits count as negative. The opening balance is −1000, then the debit of
                    // 300 brings it to −700, and the credit of 50 brings it to −750.
                    Assert.Equal(new[] { -1000m, -700m, -750m }, itens.Select(i => i.ValorSaldo));
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }
    }
}
